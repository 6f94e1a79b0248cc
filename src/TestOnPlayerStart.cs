using UnityEngine;

public class TestOnPlayerStart : MonoBehaviour, IPlayerStart
{
    /// <summary>
    /// Запускает тестовую логику после QuickStart.
    /// </summary>
    public void OnPlayerStart()
    {
        // Forwards the player-start event so FPS recording begins only once driving starts.
        TestManager.Instance.OnPlayerStart();
    }
}
