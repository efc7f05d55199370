using System;
using Common;

public class OperPlayerUseFurniture
{
	public static void DoOperation(long mapId, int furnitureId, HomeBehaviour behaviour, Action<int> callback = null)
	{
		PlayerUseFurnitureRequest def = new PlayerUseFurnitureRequest();
		def.MapId = mapId;
		def.FurnitureId = furnitureId;
		def.HomeBehaviour = behaviour;
		MyNetwork.Instance.PlayerRPC<PlayerUseFurnitureRequest>(ReqType.PLAYER_USE_FURNITURE, def, (response, ec) => 
		{ 
			if (callback != null)
			{
				callback(ec);
			}
		});
	}
}
