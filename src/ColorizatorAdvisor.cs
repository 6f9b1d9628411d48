/*
 * Chooses which repair parts get an "advice" highlight. It reads the detail layers, the good item
 * and the corrupted item from MissionController. FindFocusedItems clears the old advice auras,
 * decides on new targets from where the parts last were, and asks AllColors to add the auras.
 * AwardsManager calls it after every work step.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorizatorAdvisor : MonoBehaviour {
	static ColorizatorAdvisor _instance;
	public static ColorizatorAdvisor Instance {
		get {
			if (_instance == null)
			{
				_instance = FindObjectOfType<ColorizatorAdvisor>();
			}
			return _instance;
		}
	}

    public List<Item> focusedItems = new List<Item>();

    /// <summary>
    /// Returns the highest layer index that has a missing detail or a detail lying on the table,
    /// because later layers overwrite earlier matches. It returns -1 when no layer matches.
    /// </summary>
    public int currentLevel() //Показывает, обрабатывается ли сейчас какая-либо из ячеек (нулевая, первая и т. д.)
    {
        int currentLevel = -1;

        for (int i = 0; i < MissionController.Instance.detailsLayers.Length; i++)
        {
            for (int j = 0; j < MissionController.Instance.detailsLayers[i].details.Count; j++)
            {
                Item detail = MissionController.Instance.detailsLayers[i].details[j];
                if (!detail || detail.myLastPlace.placeType == ItemPlace.PlaceType.OnTable)  //если деталь лежит на столе, значит, над ней работают
                {
                    currentLevel = i;
                }
            }
        }
        
        return currentLevel;
    }

    /// <summary>
    /// Returns the highest layer that contains the item, or -1 when no layer contains it.
    /// </summary>
    public int getItemLevelIndex(Item item)
    {
        int itemLevel = -1;

        for (int i = 0; i < MissionController.Instance.detailsLayers.Length; i++)
            for (int j = 0; j < MissionController.Instance.detailsLayers[i].details.Count; j++)
                if (MissionController.Instance.detailsLayers[i].details[j] == item)
                    itemLevel = i;

        return itemLevel;
    }

    public bool everyPartIsOnTable()
    {
        int currentLevelIndex = Mathf.Max(currentLevel(), 0);   //делаем, чтобы если уровень ещё не начали делать (-1), то можно было подсвечивать нулевой

        // Null details are skipped. Any remaining detail still inside the car makes the result
        // false.
        for (int j = 0; j < MissionController.Instance.detailsLayers[currentLevelIndex].details.Count; j++)
        {
            if (MissionController.Instance.detailsLayers[currentLevelIndex].details[j])
                if (MissionController.Instance.detailsLayers[currentLevelIndex].details[j].myLastPlace.placeType == ItemPlace.PlaceType.InsideCar)
                {
                    return false;
                }
        }

        return true;
    }

    public void FindFocusedItems()
    {
        //убираем ауру-advice с прошлых деталей
        for (int i = focusedItems.Count - 1; i >= 0; i--)
        {
            AllColors.Instance.RemoveAura(focusedItems[i], Colorizator.AuraType.advice);
            focusedItems.Remove(focusedItems[i]);
        }


        Item rightItem = MissionController.Instance.goodItems[0];   //берём ту деталь, которая будет восстановлена
        Item blackListedItem = MissionController.Instance.corruptedItems[0];

        int currentLevelIndex = currentLevel();

        

        // While the corrupted part is still inside the car, the advice points at what must come
        // out: first the current layer's parts still in the car, then the next layer.
        if (blackListedItem && blackListedItem.myLastPlace.placeType == ItemPlace.PlaceType.InsideCar)
        {
            if (currentLevelIndex >= 0)
            {
                for (int j = 0; j < MissionController.Instance.detailsLayers[currentLevelIndex].details.Count; j++)
                {
                    Item detail = MissionController.Instance.detailsLayers[currentLevelIndex].details[j];
                    if (detail && detail.myLastPlace.placeType == ItemPlace.PlaceType.InsideCar)
                    {
                        focusedItems.Add(detail);
                    }
                }
            }

            if (focusedItems.Count == 0)    //если мест нет, то подсвечиваем родителей
            {
                // With currentLevelIndex -1 this checks layer 0. It looks only at the first two
                // details of that layer; if the corrupted part is one of them, only that part is
                // highlighted, and otherwise the whole layer is.
                if (MissionController.Instance.detailsLayers[currentLevelIndex + 1].details[0] == blackListedItem || MissionController.Instance.detailsLayers[currentLevelIndex + 1].details[1] == blackListedItem)  //если блэклистед находим в двух конкретных родителях, то подсвечиваем только его
                {
                    focusedItems.Add(blackListedItem);
                }
                else
                {
                    for (int j = 0; j < MissionController.Instance.detailsLayers[currentLevelIndex + 1].details.Count; j++)
                    {
                        focusedItems.Add(MissionController.Instance.detailsLayers[currentLevelIndex + 1].details[j]);
                    }
                }
            }
        }
        else
        {
            // Once the corrupted part is out, the advice points at the current layer's parts lying
            // on the table, and falls back to the good item.
            if (currentLevelIndex >= 0)
            {
                for (int j = 0; j < MissionController.Instance.detailsLayers[currentLevelIndex].details.Count; j++)
                {
                    Item detail = MissionController.Instance.detailsLayers[currentLevelIndex].details[j];
                    if (detail && detail.myLastPlace.placeType == ItemPlace.PlaceType.OnTable)
                    {
                        focusedItems.Add(detail);
                    }
                }
            }

            if (focusedItems.Count == 0)    //если подсветить некого, то подсвечиваем правильно-окрашенную улетевшую деталь
            {

                CreateAdviceAura(rightItem);
                focusedItems.Add(rightItem);
            }
        }

        foreach (var item in focusedItems)
        {
            CreateAdviceAura(item);
        }
    }

    /// <summary>
    /// Auras are created only when difficulty is above 0. focusedItems is still filled at
    /// difficulty 0, so the next clearing pass still runs over those items.
    /// </summary>
    void CreateAdviceAura(Item item)
    {
        if (MissionController.Instance.difficulty > 0)
        {
            AllColors.Instance.CreateNewAura(item, Colorizator.AuraType.advice);
        }
    }
}
