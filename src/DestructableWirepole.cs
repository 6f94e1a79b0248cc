/*
 * A pole that, when destroyed, also drops its own forward wire and the forward wire of the pole
 * linked behind it, so the wire between two poles falls whichever one breaks.
 */
using UnityEngine;

public class DestructableWirepole : DestructableB, IDestructable {

	public GameObject wireForward;
	public GameObject wireForwardParts;
	public DestructableWirepole backwardWirepole;

	bool forwardIsDestructed;

	public override void Destruct (bool isByPlayer) {
		DestructForward();
		LinkDistruction();

		base.Destruct(isByPlayer);
	}

	private void LinkDistruction () {
		if(backwardWirepole != null) {
			backwardWirepole.DestructForward();
		}
	}

	public void DestructForward () {
		// The flag makes repeat calls harmless.
		if(forwardIsDestructed || wireForward == null || wireForwardParts == null) {
			return;
		}
		forwardIsDestructed = true;
		wireForward.SetActive(false);
		wireForwardParts.SetActive(true);
	}

	public override void DestructByExplosion(Vector3 explosionPosition, float radius) {
		DestructForward();
		LinkDistruction();

		base.DestructByExplosion(explosionPosition, radius);
	}
}
