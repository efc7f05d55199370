/*
 * Tracks a character's synced death flag and raises OnDie when it changes. It also gives cached
 * access to the character's battle, character, monster, skill and action components on the same
 * entity.
 */
using System;
using GFrameCore;
using MessagePack;
using UnityEngine;
using Newtonsoft.Json;

namespace Common
{
	[ExplicitOpcode((ushort)Opcode.GameCharacterComponent)]
	[MessagePackObject]
	public class GameCharacterComponent: EcComponent<GameCharacterComponentInfo> {
		#region SyncData
		private bool _Die = false;
		[Key(0)] public bool Die {
			get {
				return _Die;
			}
			set {
				// Setting the current value again returns early, so Dirty and OnDie run only on a
				// real change, once per flip.
				if(_Die == value)
					return;

				_Die = value;
				// Dirty is called before the event, so handlers run with the change already
				// marked.
				Dirty();
				if(OnDie != null)
					OnDie(_Die);
			}
		}

		#endregion

		#region AttrComponents
		private BattleComponent             _Battle;
		private CharacterComponent          _Character;
		private MonsterComponent            _Monster;
		private SkillAgentComponent         _SkillAgent;
		private ActionAgentComponent        _ActionAgent;
		/// <summary>
		/// Each accessor caches its component after the first successful GetComponent; while a
		/// component is absent, every access repeats the search.
		/// </summary>
		[IgnoreMember, JsonIgnore] public BattleComponent        Battle         { get { if(_Battle == null) _Battle = GetComponent<BattleComponent>(); return _Battle; } }
		[IgnoreMember, JsonIgnore] public CharacterComponent     Character      { get { if(_Character == null) _Character = GetComponent<CharacterComponent>(); return _Character; } }
		[IgnoreMember, JsonIgnore] public MonsterComponent       Monster        { get { if(_Monster == null) _Monster = GetComponent<MonsterComponent>(); return _Monster; } }
		[IgnoreMember, JsonIgnore] public SkillAgentComponent    SkillAgent     { get { if(_SkillAgent == null) _SkillAgent = GetComponent<SkillAgentComponent>(); return _SkillAgent; } }
		[IgnoreMember, JsonIgnore] public ActionAgentComponent   ActionAgent    { get { if(_ActionAgent == null) _ActionAgent = GetComponent<ActionAgentComponent>(); return _ActionAgent; } }

		#endregion

		#region Callback
		public event Action<bool> OnDie;
		#endregion

		public override ushort GetOpCode()
		{
			return (ushort)Opcode.GameCharacterComponent;
		}
	}
}
