/*
 * Holds the server the client connects to, which starts as a "local" entry built from Const.Ip and
 * Const.Port. IP and Port read straight from myCurrentServer, so replacing that object switches
 * both.
 */
using System;
using Common;

[Serializable]
public class ServerConfig
{
    public string name;
    public string ip;
    public int port;
}

public class ChannelManager
{
    public static ChannelManager Instance = new ChannelManager();
    public ServerConfig myCurrentServer = new ServerConfig(){name="local", ip=Const.Ip, port=Const.Port};
    
    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public string IP
    {
        get { return myCurrentServer.ip; }
    }

    public int Port
    {
        get { return myCurrentServer.port;}
    }
}
