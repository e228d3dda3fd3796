/*
 * Base for skills that react to a character's attack and damage events. Enable binds the skill to
 * one character, subscribes six virtual hooks to that character's events and then runs
 * OnEquipSkill. Dispose unsubscribes the same six handlers from the stored character. Subclasses
 * override only the hooks they need. The inspector fields supply the name, icon, description and
 * rarity, and whether the skill may be drawn again once picked.
 */
using System;
using System.Reflection;
using Jalrebex.Utility;

namespace Jalrebex.Character.Skill
{
	public abstract class SkillBase : IDisposable
	{
		protected CharacterBase character;
		[UnityEngine.SerializeField] protected string skillName;
		[UnityEngine.SerializeField] private bool isDuplicate;
		[UnityEngine.SerializeField] private UnityEngine.Sprite icon;
		[UnityEngine.SerializeField] private string description = "素敵な説明";
		[UnityEngine.SerializeField] private SkillRarity rarity = SkillRarity.Rare;

		protected Logger logger
		{
			get { return SingletonMonoBehaviour<Logger>.Instance; }
		}

		public bool IsDuplicate
		{
			get { return this.isDuplicate; }
		}
		public UnityEngine.Sprite Icon
		{
			get { return this.icon; }
		}
		public string Description
		{
			get { return this.description; }
		}
		public SkillRarity Rarity
		{
			get { return this.rarity; }
		}

		/// <summary>
		/// Returns the serialized name if one is set. Otherwise it reads SkillNameAttribute from
		/// the runtime type and caches the value in skillName, so later reads skip reflection. It
		/// returns an empty string when there is no attribute.
		/// </summary>
		public string SkillName
		{
			get
			{
				if (!string.IsNullOrEmpty(this.skillName)) { return this.skillName; }
				var attr = Attribute.GetCustomAttribute(GetType(), typeof(SkillNameAttribute)) as SkillNameAttribute;
				if (attr != null)
				{
					this.skillName = attr.skillName;
					return this.skillName;
				}
				return string.Empty;
			}
			set { this.skillName = value; }
		}

		/// <summary>
		/// Handlers are attached before OnEquipSkill runs, so an override already sees its events
		/// wired. Calling Enable twice subscribes each hook twice.
		/// </summary>
		public void Enable(CharacterBase character)
		{
			this.character = character;
			character.OnAfterAttack += OnAfterAttack;
			character.OnBeforeAttack += OnBeforeAttack;
			character.OnAfterDamage += OnAfterDamage;
			character.OnBeforeDamage += OnBeforeDamage;
			character.OnAfterSufferDamage += OnAfterSufferDamage;
			character.OnBeforeSufferDamage += OnBeforeSufferDamage;
			this.OnEquipSkill(character);
		}

		/// <summary>
		/// Must follow Enable, because it detaches from the character stored there.
		/// </summary>
		public void Dispose()
		{
			this.character.OnAfterAttack -= OnAfterAttack;
			this.character.OnBeforeAttack -= OnBeforeAttack;
			this.character.OnAfterDamage -= OnAfterDamage;
			this.character.OnBeforeDamage -= OnBeforeDamage;
			this.character.OnAfterSufferDamage -= OnAfterSufferDamage;
			this.character.OnBeforeSufferDamage -= OnBeforeSufferDamage;
		}

		public virtual void OnEquipSkill(Character.CharacterBase character) { }
		public virtual void OnRemoveSkill() { }

		protected virtual void OnBeforeAttack(Character.CharacterBase target) { }
		protected virtual void OnAfterAttack(Character.CharacterBase target) { }
		protected virtual void OnBeforeDamage(Character.CharacterBase attacker, int damage) { }
		protected virtual void OnAfterDamage(Character.CharacterBase attacker, int damage) { }
		protected virtual void OnBeforeSufferDamage(Character.CharacterBase target, int damage) { }
		protected virtual void OnAfterSufferDamage(Character.CharacterBase target, int damage) { }
	}
}
