using UnityEngine;
using System.Collections.Generic;

namespace BraroLia.LANRIDORShop
{
    /*
    CharacterBalance: представление баланса персонажа.
    name: имя персонажа.
    onStart: по умолчанию приобретен.
    cost: цена приобретения.
    skills: список доступных скиллов (для каждого скилла - минимальный и максимальный лимит).
     */
    public class CharacterBalance
    {
        public string name;
        public bool onStart;
        public int cost;
        public List<CharacterSkill> skills;

        public string varHasCharacter;
        public string varCost="%CHARACTER_COST%";

        public CharacterBalance(string characterName, Dictionary<string, int> data)
        {
            skills = new List<CharacterSkill>();
            name = characterName;
            // Any nonzero onStart means owned from the start; missing "onStart" or "cost" throws.
            onStart = data["onStart"] != 0;
            cost = data["cost"];
            // Save key for ownership, e.g. "HAS Hero"; an existing value is never overwritten
            // here.
            varHasCharacter = "HAS " + name;

            if (!PlayerPrefs.HasKey(varHasCharacter)) 
            {
                PlayerPrefs.SetInt(varHasCharacter, onStart ? 1 : 0);
            }
            
                    
            //Grab all skils for that character
            foreach (SkillBalance skill in LANRIDORShopBalance.Instance.skills)
            {
                // Without NAME_MIN or NAME_MAX keys a skill ranges 0..10.
                int min = 0, max = 10;
                if (data.ContainsKey(skill.name+"_MIN"))
                {
                    min=data[skill.name + "_MIN"];
                }
                if (data.ContainsKey(skill.name + "_MAX"))
                {
                    max = data[skill.name + "_MAX"];
                }
                // Each CharacterSkill reads or creates its own saved level.
                skills.Add(new CharacterSkill(skill.name, name, min, max));
            }
        }

    }
}
