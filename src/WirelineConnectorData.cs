/*
 * Links wire segments so that destroying this segment's first pole also drops the forward wire of
 * the previous segment's last pole.
 */
using UnityEngine;

public class WirelineConnectorData : MonoBehaviour {

	public DestructableWirepole firstWirepole;
	public DestructableWirepole lastWirepole;

	public void Connect (WirelineConnectorData privConnector) {
		if(firstWirepole == null || privConnector == null || privConnector.lastWirepole == null) {
			return;
		}
		firstWirepole.backwardWirepole = privConnector.lastWirepole;
	}

}
