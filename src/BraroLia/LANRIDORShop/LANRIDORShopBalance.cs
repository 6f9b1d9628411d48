/*
 * Holds the skill and character balance tables loaded from the cloud and answers lookups on them.
 * The class is a lazily created singleton. InitSkillsBalnce must run before InitCharactersBalnce,
 * because IsInited turns true only after the characters are loaded.
 */
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using UnityEngine;
using BraroLia.LANRIDORShop.ItemsShop;

namespace BraroLia.LANRIDORShop
{
	public class LANRIDORShopBalance
	{
		public class allItem
		{
			public List<ItemBalance> items;
		}

		private static LANRIDORShopBalance instance = null;
		public static LANRIDORShopBalance Instance
		{
			get
			{
				if (instance==null)
				{
					instance = new LANRIDORShopBalance();
				}
				return instance;
			}
		}
        /// <summary>
        /// The four slots start as null references until something assigns them.
        /// </summary>
        public allItem[] allItems = new allItem[4];
        public List<SkillBalance> skills;
		public List<CharacterBalance> characters;
		public bool IsInited { get; private set; }

		private LANRIDORShopBalance()
		{
			IsInited = false;
		}

		public void InitSkillsBalnce(SheetTable<int> balance)
		{
			skills = new List<SkillBalance>();
			foreach (var skillName in balance.rowNames)
			{
				skills.Add(new SkillBalance(skillName, balance.GetRow(skillName)));
			}
		}

		public void InitCharactersBalnce(SheetTable<int> balance)
		{
			characters = new List<CharacterBalance>();
			foreach (var charName in balance.rowNames)
			{
				characters.Add(new CharacterBalance(charName, balance.GetRow(charName)));
			}
			IsInited = true;
		}

		/// <summary>
		/// Only the first character with a matching name is searched; the method returns null when
		/// no character matches, and returns the result of Find when the skill is absent.
		/// </summary>
		public CharacterSkill GetCharacterSkill(string characterName, string skillName)
        {
            foreach (var character in characters)
            {
                if (character.name == characterName)
                    return character.skills.Find(skill => skill.skillName == skillName);
            }
            return null;
        }

        /// <summary>
        /// Level 0 or below gives baseValue, and level n gives values[n-1]. With values [3,6],
        /// level 2 gives 6 and level 3 gives 0. Only the first skill with a matching name is
        /// checked.
        /// </summary>
        public int GetSkillValue(string skillName, int level)
        {
			foreach (var item in skills)
			{
				if (item.name != skillName)
					continue;
				if (level <= 0)
					return item.baseValue;
				else if (level <= item.values.Count)
					return item.values[level - 1];
				else return 0;
			}
			return 0;
        }

        /// <summary>
        /// Reads costs[level], the price of the level after it. With costs [5,8], level 1 gives 8
        /// and level 2 gives 0.
        /// </summary>
        public int GetSkillCost(string skillName, int level)
        {
			foreach (var item in skills)
			{
				if (item.name == skillName)
				{
					return level >= item.costs.Count ? 0 : item.costs[level];
				}
			}
			return 0;
        }
	}
}
