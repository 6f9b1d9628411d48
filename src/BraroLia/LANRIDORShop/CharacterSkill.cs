using UnityEngine;

namespace BraroLia.LANRIDORShop
{
    /*
    CharacterSkill: преставление скилла для определенного персонажа.
    skillName: скилл, к которому отностится скилл.
    characterName: имя персонажа (дублирует имя его скиллов)
    minLevel: минимальный уровень скилла.
    maxLevel: максимальный уровень скилла.
     */
    
    public class CharacterSkill
    {
        public string skillName;
        public string characterName;
        public int minLevel, maxLevel;
        public int currentLevel;
        public string varSkillLevel;

        public CharacterSkill(string skillName, string characterName, int minLevel, int maxLevel)
        {
            this.skillName = skillName;
            this.characterName = characterName;
            this.minLevel = minLevel;
            this.maxLevel = maxLevel;
            // Save key, e.g. "Hero_Speed_LEVEL"; characters and skills sharing names share levels.
            varSkillLevel = characterName + "_" + skillName + "_LEVEL";

            
            // New skills start saved at minLevel.
            if (!PlayerPrefs.HasKey(varSkillLevel)) 
            {
                PlayerPrefs.SetInt(varSkillLevel, minLevel);
            }

            // Clamp corrects saved values outside the current range, but the stored value stays
            // unchanged until the next Upgrade.
            currentLevel=Mathf.Clamp(PlayerPrefs.GetInt(varSkillLevel),minLevel, maxLevel);
        
        }
        public void Upgrade()
        {
            // At maxLevel Upgrade keeps the level and rewrites it.
            currentLevel = Mathf.Clamp(currentLevel + 1, minLevel, maxLevel);
            PlayerPrefs.SetInt(varSkillLevel, currentLevel);
        }
    }
}
