/*
 * Holds the local client's session state: the current player, team, game and game result, and the
 * maps it has loaded. A MulAction event is raised whenever one of these changes. SetMap, RemoveMap
 * and the IsConnecting setter feed UpdateCurrentMap or CurrentMapId, which decide which loaded map
 * is current and announce it through OnCurMapUpdate. ResetAll and Logout clear the state, and the
 * static Main accessors read through Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using System;

public class MeManager 
{
	public static MeManager Instance = new MeManager();

    public MulAction OnPlayerUpdate = new MulAction();
    public MulAction OnGameUpdate = new MulAction();
    public MulAction OnGameResultUpdate = new MulAction();
    public MulAction<MapComponent> OnMapAdd = new MulAction<MapComponent>();
    public MulAction<long> OnMapRemove = new MulAction<long>();
    public MulAction<long> OnCurMapUpdate = new MulAction<long>();
    
    public MulAction OnConnecting = new MulAction();
    public MulAction OnConnectEnd = new MulAction();
    
    private bool _IsConnecting;
    public bool IsConnecting
    {
        set
        {
            if (_IsConnecting == value)
            {
                return;
            }
            _IsConnecting = value;
            // The current map is chosen again on every change, before OnConnecting or OnConnectEnd
            // fires, so listeners see the updated map.
            UpdateCurrentMap();
            if (_IsConnecting)
            {
                OnConnecting.Fire();
            }
            else
            {
                OnConnectEnd.Fire();
            }
        }
        get
        {
            return _IsConnecting;
        }
    }

    private Player _Player;

    /// <summary>
    /// Loaded maps by container id; CurrentMapId names one of them, or is 0 when none is chosen.
    /// </summary>
    public Dictionary<long, MapComponent> MapDict = new Dictionary<long, MapComponent>();
    private long _CurrentMapId;

	public Common.GameComponent _Game;

    public int GameFaction;
    private GameResultMsg _GameResult = null;

    public Team Team = null;

	public event Action OnLogout;

    /// <summary>
    /// 本地端已连接的PlayerManager的netHandle
    /// </summary>
	public int PlayerManagerHandle = -1;
    /// <summary>
    /// 本地端玩家的网络句柄, 将Player添加到本地entity时会话会被加入
    /// </summary>
	public int PlayerHandle = -1;

    
    public string PlayerServerIp;
    public int PlayerServerPort;
    public long PlayerId;

    /// <summary>
    /// 要连接到gate的cookie
    /// </summary>
    public int PlayerCookie;

    /// <summary>
    /// 访问當前用戶
    /// </summary>
    public static Player MainPlayer
    {
        get
        {
            // Returns null rather than throwing if Instance has been set to null.
            if (Instance != null)
            {
                return Instance.Player;
            }
            else
            {
                return null;
            }
        }
    }
    
    public static Common.GameComponent MainGame
    {
        get
        {
            if (Instance != null)
            {
                return Instance.Game;
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// 访问當前用戶队伍信息
    /// </summary>
    public static Team MainTeam
    {
        get
        {
            if (Instance != null)
            {
                return Instance.Team;
            }
            else
            {
                return null;
            }
        }
    }

    public Player Player
    {
        get
        {
            return _Player;
        }
        set
        {
            // Fires only when the reference changes; assigning the same player again is silent.
            if (_Player != value)
            {
                _Player = value;
                OnPlayerUpdate.Fire();
            }
        }
    }

    public MapComponent GetMap(MapType mapType)
    {
        // Linear scan; if several maps share a type, the first one the dictionary enumerates is
        // returned.
        foreach (var pair in MapDict)
        {
            if (pair.Value.Info.MapType == mapType)
            {
                return pair.Value;
            }
        }
        return null;
    }

    public MapComponent GetMap(long mapId)
    {
        MapComponent result;
        MapDict.TryGetValue(mapId, out result);
        return result;
    }

    public void SetMap(MapComponent map)
    {
        LogUtils.Info(string.Format("SetMap, id:{0} classId:{1}", map.Container.Id, map.Container.ClassId));
        // An existing entry with the same id is replaced, and OnMapAdd still fires.
        MapDict[map.Container.Id] = map;
        OnMapAdd.Fire(map);
        // The first map loaded outside a connection becomes current at once; during a connection
        // the choice waits until IsConnecting turns false.
        if(!IsConnecting && MapDict.Count == 1)
        {
            CurrentMapId = map.Container.Id;
        }
    }

    public void RemoveMap(long mapId)
    {
        LogUtils.Info(string.Format("SetMap, id:{0}", mapId));
        // Unknown ids are ignored without firing OnMapRemove.
        if (!MapDict.Remove(mapId))
        {
            return;
        }

        OnMapRemove.Fire(mapId);

        // Only removing the current map triggers a new choice.
        if (CurrentMapId == mapId)
        {
            UpdateCurrentMap();
        }
    }

    public void UpdateCurrentMap()
    {
        if (MapDict.Count == 0)
        {
            CurrentMapId = 0;
            return;
        }

        bool found = false;
        // The loop does not stop at a hit. Among the types in Const.MapTypeArray that have a
        // loaded map, the last one wins, and OnCurMapUpdate fires once per hit.
        foreach(var type in Const.MapTypeArray)
        {
            var map = GetMap(type);
            if (map != null)
            {
                CurrentMapId = map.Container.Id;
                found = true;
            }
        }

        if (!found)
        {
            // When no map has a listed type, this takes whichever entry the dictionary enumerates
            // first.
            foreach (var pair in Instance.MapDict)
            {
                CurrentMapId = pair.Key;
                return;
            }

        }
    }

    public long CurrentMapId
    {
        get { return _CurrentMapId; }
        set
        {
            // Every assignment fires OnCurMapUpdate, even when the id is unchanged.
            _CurrentMapId = value;
            OnCurMapUpdate.Fire(_CurrentMapId);
        }
    }

    public MapComponent CurrentMap
    {
        // Null when CurrentMapId is 0 or no longer in MapDict.
        get { return GetMap(CurrentMapId); }
    }

	public GameComponent Game
	{
		get 
		{ 
			return _Game; 
		}

		set
		{
			if (_Game == value)
			{
				return;
			}

			_Game = value;
            OnGameUpdate.Fire();
		}
	}

    public GameResultMsg GameResult
    {
        get
        {
            return _GameResult;
        }
        set
        {
            if (_GameResult == value)
            {
                return;
            }

            _GameResult = value;
            OnGameResultUpdate.Fire();
        }
    }

    public void ResetAll()
    {
        ResetPlayer();
        ResetPlayerConn();
    }

    public void ResetPlayer()
    {
        PlayerHandle = -1;
        // Clears the field directly, so OnPlayerUpdate does not fire here. ResetMap and ResetGame
        // go through setters and fire their events.
        _Player = null;
        Team = null;
        ResetMap();
        ResetGame();
    }

    private void ResetPlayerConn()
    {
        PlayerServerIp = "";
        PlayerServerPort = 0;
        PlayerManagerHandle = -1;
        PlayerId = 0;
    }

    private void ResetMap()
    {
        MapDict.Clear();
        CurrentMapId = 0;
    }

    private void ResetGame()
    {
        Game = null;
        GameFaction = -1;
        GameResult = null;
    }

    public void Logout()
    {
        // The player link is dropped before the state is cleared, and OnLogout runs last so its
        // handlers see the reset state.
        ConnectManager.Instance.UnlinkPlayer();
        ResetAll();
        if (OnLogout != null)
        {
            OnLogout();
        }
    }
}
