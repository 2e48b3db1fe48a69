using UnityEngine.SceneManagement;

/// <summary>
/// The build settings' scene list: each scene's name and builder, in build-index order.
/// </summary>
public static class Scenes
{
	public static void RegisterAll()
	{
		SceneManager.Register("MainScene", LoginScene.Build);
		SceneManager.Register("lobbyScene", LobbyScene.Build);
		SceneManager.Register("Hilo", HiloScene.Build);
		SceneManager.Register("HiloMP", HiloMPScene.Build);
		SceneManager.Register("Slot", SlotScene.Build);
	}
}
