// Stands in for the Ultimate Mobile game-services plug-in (Google Play Games sign-in): nobody is signed in here, so
// there is no player.
public class UM_PlayerTemplate
{
	public string PlayerId { get; }
	public string Name { get; }
}

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager>
{
	public UM_PlayerTemplate player;

	public void Disconnect() { }
}
