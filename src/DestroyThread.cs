/*
 * Keeps one component alive across scene loads that shuts down the client connection. Close aborts
 * getDataMain and sendDataMain, closes the connection, aborts connectServer, then destroys its own
 * object; quitting the application also runs Close.
 */
using UnityEngine;
using TCP;
using Administrator;
public class DestroyThread : MonoBehaviour {
    private static DestroyThread instance;

    public DestroyThread()
    {
    }

    public static DestroyThread Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        // A newer copy replaces the older one, destroying the old object so Instance always
        // returns the latest.
        if (instance != null)
        {
            Destroy(instance.gameObject);
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Update()
	{
		
	}

    void OnApplicationQuit()
    {
        Close(); 
    }

    public void Close()
    {
        if (ClientConnection.getDataMain != null)
        {
            ClientConnection.getDataMain.Abort();
        }

        if (ClientConnection.sendDataMain != null)
        {
            ClientConnection.sendDataMain.Abort();
        }


        ClientConnection.closeConnection();

        if (ClientConnection.connectServer != null)
        {
            ClientConnection.connectServer.Abort();
        }

        Destroy(gameObject);
    }
}
