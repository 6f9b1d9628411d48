/*
 * Shows one character skill as a row of level indicators with an upgrade button and cost.
 * ShowSkill must run first, because it binds the skill and its balance entry by index.
 * UpdateLevels then sets the buttons, publishes the next level's cost under a %SKILL_COST_<index>%
 * variable and sets the indicator sprites. Upgrade pays that cost from %MONEY%, raises the skill
 * level and redraws.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;



public class LANRIDORSkillSlot : MonoBehaviour
{
	public Sprite activeLevel;
	public Sprite availableLevel;
	public Sprite disabledLevel;

	public Image[] levelIndicators;

	public LANRIDORTextLocalizator descriptionText;
	public LANRIDORTextLocalizator costText;

	public GameObject buyButton;
	public GameObject costObject;

	BraroLia.LANRIDORShop.CharacterSkill skill;
	BraroLia.LANRIDORShop.SkillBalance balance;

	string varCost;
	string varDescription;

	bool upgradeable;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		
	}

	public void ShowSkill(BraroLia.LANRIDORShop.CharacterSkill characterSkill, int index, bool canUpgrade)
	{
		upgradeable = canUpgrade;
		this.skill = characterSkill;
		this.balance = BraroLia.LANRIDORShop.LANRIDORShopBalance.Instance.skills[index];

		varCost = "%SKILL_COST_" + index + "%";
		varDescription = skill.skillName;

		this.descriptionText.TextKey = varDescription;
		UpdateLevels();
	}

	void UpdateLevels()
	{
		// The buy button and cost show only while a level remains and the caller allowed upgrades.
		buyButton.SetActive(skill.currentLevel < skill.maxLevel && upgradeable);
		costObject.SetActive(skill.currentLevel < skill.maxLevel && upgradeable);

		// Set variables
		if(skill.currentLevel < skill.maxLevel)
		{
			// costs is indexed by the current level, so a skill at level 2 of 5 shows costs[2],
			// the price of the third level.
			LANRIDORVariables.Instance.SetVariable(varCost, balance.costs[skill.currentLevel]);
			costText.TextKey = varCost;
		}

		// Levels indicators
		for(int i = 0; i < levelIndicators.Length; i++)
		{
			// With level 2 of max 4 and 5 indicators, indicators 0-1 are active, 2-3 available and
			// 4 disabled.
			if(i < skill.currentLevel)
			{
				levelIndicators[i].sprite = activeLevel;
			}
			else if(i < skill.maxLevel)
			{
				levelIndicators[i].sprite = availableLevel;
			}
			else
			{
				levelIndicators[i].sprite = disabledLevel;
			}
		}
	}

	public void Upgrade()
	{
		if(skill.currentLevel < skill.maxLevel)
		{
			float money = LANRIDORVariables.Instance.GetVariable("%MONEY%");
			int cost = balance.costs[skill.currentLevel];

			if(money >= cost)
			{
				LANRIDORVariables.Instance.SaveVariable("%MONEY%", money - cost);
				skill.Upgrade();
				LANRIDOREventManager.TriggerEvent(LANRIDOREvent.BUY);
			}
			else
			{
				LANRIDOREventManager.TriggerEvent(LANRIDOREvent.NO_MONEY);
			}
		}
		// Redraws after every call, including when money was short.
		UpdateLevels();
	}
}
