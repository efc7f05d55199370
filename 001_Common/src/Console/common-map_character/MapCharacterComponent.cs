/*
 * Copies player profile changes onto the character's components: Update takes a MapPlayerInfo and
 * the set of property names that changed, and writes each named value to CharacterComponent or
 * LevelComponent. Character is a lazily cached lookup of the CharacterComponent.
 */
using System.Collections.Generic;
using UnityEngine;
using MessagePack;
using Newtonsoft.Json;
using GFrameCore;

namespace Common
{
    [MessagePackObject(false)]
    public class MapCharacterComponent : EcComponent
    {
        CharacterComponent _Character;

        /// <summary>
        /// A null dirtyProps does nothing. Names match exactly and case-sensitively; for example,
        /// {"Name","Level"} sets CharacterComponent.Name and LevelComponent.Level and leaves the
        /// other fields alone.
        /// </summary>
        public void Update(MapPlayerInfo playerInfo, HashSet<string> dirtyProps)
        {
            if (dirtyProps != null)
            {
                foreach (var prop in dirtyProps)
                {
                    switch (prop)
                    {
                        case "Name":
                            // Each case looks the component up again instead of using the cached
                            // Character.
                            GetComponent<CharacterComponent>().Name = playerInfo.Name;
                            break;
                        case "Level":
                            GetComponent<LevelComponent>().Level = playerInfo.Level;
                            break;
                        case "Profession":
                            GetComponent<CharacterComponent>().Profession = playerInfo.Profession;
                            break;
                        case "Icon":
                            GetComponent<CharacterComponent>().Icon = playerInfo.Icon;
                            break;
                        case "Jingjie":
                            GetComponent<CharacterComponent>().Jingjie = playerInfo.Jingjie;
                            break;
                        // An unknown name is logged and skipped, and the remaining names are still
                        // applied.
                        default:
                            LogUtils.Error("MapPlayerComponent Update, prop unsupported:" + prop);
                            break;
                    }
                }
            }
        }


        [IgnoreMember, JsonIgnore]
        public CharacterComponent Character
        {
            get
            {
                // Stays null while no CharacterComponent is present, and is looked up again on the
                // next read.
                if (_Character == null)
                {
                    _Character = GetComponent<CharacterComponent>();
                }
                return _Character;
            }
        }

        public override ushort GetOpCode()
        {
            return (ushort) Opcode.MapCharacterComponent;
        }
    }
}
