/*
 * Asks to use a furniture piece with a behaviour on a map. No local state changes here; the
 * optional callback gets the error code.
 */
using System;
using Common;

public class OperPlayerUseFurniture
{
	public static void DoOperation(long mapId, int furnitureId, HomeBehaviour behaviour, Action<int> callback = null)
	{
		PlayerUseFurnitureRequest request = new PlayerUseFurnitureRequest();
		request.MapId = mapId;
		request.FurnitureId = furnitureId;
		request.HomeBehaviour = behaviour;
		MyNetwork.Instance.PlayerRPC<PlayerUseFurnitureRequest>(ReqType.PLAYER_USE_FURNITURE, request, (response, ec) => 
		{ 
			if (callback != null)
			{
				callback(ec);
			}
		});
	}
}
