/*
 * Queues a round entry on an entity's RoundDriverComponent through the container's modification
 * pipeline, which calls RunImpl on the entity that EntityId names.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using UnityEngine;

namespace Common {
	[ExplicitOpcode((ushort)Opcode.AddRoundDataModifaction)]
	[MessagePackObject]
	public class AddRoundDataModifaction: EcModifaction {
		[Key(1)] public RoundRuntimeData Data;

		protected override void RunImpl(EcEntity entity) {
			RoundDriverComponent driver = entity.GetComponent<RoundDriverComponent>();
			// Without a driver the change is logged and dropped.
			if(driver == null) {
				LogUtils.Error(string.Format("AddRoundDataModifaction entity without RoundDriverComponent, classId:{0}", entity.ClassId));
				return;
			}

			driver.InsertData(Data);
		}

		/// <summary>
		/// Callers use this rather than calling InsertData directly, so the change goes through the
		/// container.
		/// </summary>
		public static void Run(EcEntity entity, RoundRuntimeData data) {
			var modifaction = new AddRoundDataModifaction();
			modifaction.EntityId = entity.Id;
			modifaction.Data = data;

			entity.Container.RunModifaction(modifaction);
		}

		public override ushort GetOpCode() {
			return (ushort)Opcode.AddRoundDataModifaction;
		}
	}
}
