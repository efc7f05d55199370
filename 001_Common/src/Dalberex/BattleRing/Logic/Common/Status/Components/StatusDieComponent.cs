/*
 * Death status. Run marks the affected character dead and fires die, kill and game-level die
 * events; End clears the flag again.
 */
using MessagePack;
using Newtonsoft.Json;
using GFrameCore;

namespace Common
{
    [ExplicitOpcode((ushort)Opcode.StatusDieComponent)]
    [MessagePackObject]
    [JsonObject(MemberSerialization.OptOut)]
    public class StatusDieComponent : StatusBaseComponent
    {
        private GameCharacterComponent GameCharacter;

        public override void Run()
        {
            GameCharacter = Status.ApplyEntity.GetComponent<GameCharacterComponent>();
            GameCharacter.Die = true;

            GameCharacter.Battle.FireDie(Entity.Id, Status.SourceInfo.Id);
            // The killer may already be removed, so the kill event is skipped when its entity is
            // missing.
            Container.GetEntity(Status.SourceInfo.Id)?.GetComponent<BattleComponent>().FireKill(Entity.Id, GameCharacter.Entity.Id);
            Container.RootEntity.GetComponent<GameComponent>().FireDie(Status.SourceInfo.Id, Status.SourceInfo.Faction, GameCharacter.Entity.Id, GameCharacter.Battle.Faction);
        }

        public override void End(MySerializable userData)
        {
            // Skipped if Run never ran, which leaves GameCharacter null, or if the character's
            // entity is being removed.
            if (GameCharacter != null && !GameCharacter.Entity.Removing)
            {
                GameCharacter.Die = false;
            }
        }

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.StatusDieComponent;
        }
    }
}
