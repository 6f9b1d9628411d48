/*
 * Shows a floating "+amount" sign and pays out money as a repair job moves through its stages.
 * FinishWorkWithItem advances an item's awardType one stage at a time and calls GiveAward for each
 * stage it passes. GiveAward adds the payout to the run totals and to the saved money, then
 * restarts the sign animation. Update plays that animation in two phases, solid and then fading,
 * and the phases share one timer. The payout amounts come from AwardDownloader.awards, indexed by
 * the difficulty saved in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class AwardsManager : MonoBehaviour
{
    static AwardsManager _instance;
    public static AwardsManager Instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<AwardsManager>();

            return _instance;
        }
    }

    /// <summary>
    /// Index into AwardDownloader.awards and the suffix of the "completed_" counter key; read once
    /// in Start, with 1 used when no value has been saved.
    /// </summary>
    int difficulty;

    /// <summary>
    /// Sum of stage payouts only; the win bonus is added to awardInThisRun but not here.
    /// </summary>
    public float totalAwardForParts;
    public float awardInThisRun;

    [Header("GUI Magic")]
    public RectTransform awardTr;
    public Text awardText;
    public Image goldIcon;

    Vector2 startingPosition;
    Vector3 defaultScale;

    /// <summary>
    /// Upward drift of the sign in anchored units per second; durationSolid and durationTranspar
    /// are the lengths in seconds of the two animation phases.
    /// </summary>
    float speed = 0.2f;
    float durationSolid = 2;
    float durationTranspar = 1.5f;
    float timer;

    Color goldIconDefaultColor;
    Color textDefaultColor;
    Color transparentColor = new Color(0, 0, 0, 0);
    public enum SignBehaviour { none, solid, toTransparent }
    SignBehaviour signBehaviour;

    void Start()
    {
        goldIconDefaultColor = goldIcon.color;
        textDefaultColor = awardText.color;

        startingPosition = awardTr.anchoredPosition;
        defaultScale = awardTr.localScale;
        // GiveAward indexes award tables with this value, so it must be read before the first
        // award is given.
        difficulty = PlayerPrefs.GetInt("difficulty", 1);
    }

    void Update()
    {
        // Time.unscaledDeltaTime is used in both phases so the sign keeps animating while
        // Time.timeScale is 0.
        switch (signBehaviour)
        {
            case SignBehaviour.none: break;
            case SignBehaviour.solid:
                timer += Time.unscaledDeltaTime;
                // Lerp clamps t, so the sign grows over the first half of the phase and then holds
                // its full size: with durationSolid 2, t reaches 1 when timer reaches 1.
                awardTr.localScale = Vector3.Lerp(Vector3.zero, defaultScale, timer * 2 / durationSolid);
                awardTr.anchoredPosition += Vector2.up * Time.unscaledDeltaTime * speed;
                if (timer > durationSolid)
                {
                    timer = 0;
                    signBehaviour = SignBehaviour.toTransparent;
                }
                break;
            case SignBehaviour.toTransparent:
                timer += Time.unscaledDeltaTime;
                awardTr.anchoredPosition += Vector2.up * Time.unscaledDeltaTime * speed;
                goldIcon.color = Color.Lerp(goldIconDefaultColor, transparentColor, timer / durationTranspar);
                awardText.color = Color.Lerp(textDefaultColor, transparentColor, timer / durationTranspar);
                // With durationTranspar 1.5, the colors reach full transparency at 1.5 s; the sign
                // is then hidden and Update idles in the none state until the next award.
                if (timer > durationTranspar)
                {
                    timer = 0;
                    signBehaviour = SignBehaviour.none;
                    awardTr.gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// An item pays only when its current awardType equals workType, and each paid stage moves it
    /// to the next type, so repeated calls for the same stage pay once. The chain is part_released,
    /// then part_taken, then part_placed, then part_fixated, then none.
    /// </summary>
    public void FinishWorkWithItem(Item item, AwardType workType)
    {
        if (item.awardType == workType)
        {

            // The first good item decides whether the placing and fixing stages can pay: it must
            // be inside the car.
            Item rightItem = MissionController.Instance.goodItems[0];

            switch (workType)
            {
                case AwardType.part_released:
                    item.awardType = AwardType.part_taken;
                    GiveAward(workType);
                    break;
                case AwardType.part_taken:
                    // A corrupted part ends its chain right after being taken. An intact part
                    // advances only if its last place was the table or the trash; otherwise it
                    // stays at part_taken and can pay later.
                    if (item.isCorrupted)
                    {
                        item.awardType = AwardType.none;
                        GiveAward(workType);
                    }
                    else if (item.myLastPlace.placeType == ItemPlace.PlaceType.OnTable || item.myLastPlace.placeType == ItemPlace.PlaceType.Trash)
                    {
                        item.awardType = AwardType.part_placed;
                        GiveAward(workType);
                    }
                    break;
                case AwardType.part_placed:
                    if (rightItem.myLastPlace.placeType == ItemPlace.PlaceType.InsideCar)
                    {
                        item.awardType = AwardType.part_fixated;
                        GiveAward(workType);
                    }
                    break;
                case AwardType.part_fixated:
                    {
                        if (rightItem.myLastPlace.placeType == ItemPlace.PlaceType.InsideCar)
                        {
                            item.awardType = AwardType.none;
                            GiveAward(workType);

                            bool hasCorruptedParts = false;
                            // The repair counts as won only if every InsideCar place holds an item
                            // and none of those items is corrupted; one empty or corrupted slot
                            // blocks the win.
                            foreach (ItemPlace itemPlace in ItemPlacesController.Instance.allItemPlaces)
                            {
                                if (itemPlace.placeType == ItemPlace.PlaceType.InsideCar)
                                {
                                    Debug.Log("insideCar_____:D", itemPlace.gameObject);
                                    if (!itemPlace.item || itemPlace.item.isCorrupted)
                                        hasCorruptedParts = true;
                                }
                            }

                            if (!hasCorruptedParts)
                            {
                                GiveAward(AwardType.win);
                                Debug.Log("Winowin");

                                // A missing key reads as 0, so the first win at a difficulty
                                // stores 1.
                                var value = PlayerPrefs.GetInt("completed_" + difficulty);
                                value += 1;
                                PlayerPrefs.SetInt("completed_" + difficulty, value);

                                GameController.Instance.Win(false);

                            }
                        }
                        break;
                    }
            }
        }

        // Runs whether or not a stage paid, so the advice highlights are refreshed after every
        // reported action.
        ColorizatorAdvisor.Instance.FindFocusedItems();
    }

    public void GiveAward(AwardType awardType)
    {
        float awardForThat = 0;
        // Any award type not listed here gives 0, and that 0 is still shown on the sign.
        switch (awardType)
        {
            case AwardType.win: awardForThat = AwardDownloader.awards[difficulty].win; break;
            case AwardType.part_released: awardForThat = AwardDownloader.awards[difficulty].part_released; break;
            case AwardType.part_taken: awardForThat = AwardDownloader.awards[difficulty].part_taken; break;
            case AwardType.part_placed: awardForThat = AwardDownloader.awards[difficulty].part_placed; break;
            case AwardType.part_fixated: awardForThat = AwardDownloader.awards[difficulty].part_fixated; break;
        }

        if(awardType != AwardType.win)
                totalAwardForParts += awardForThat;
        awardInThisRun += awardForThat;

        // Money is kept as a float under "%MONEY%"; a missing key reads as 0. It is mirrored to
        // LANRIDORVariables only when that instance exists.
        float moneyCollected = PlayerPrefs.GetFloat("%MONEY%") + awardForThat;
        PlayerPrefs.SetFloat("%MONEY%", moneyCollected);
        if (LANRIDORVariables.Instance)
        {
            LANRIDORVariables.Instance.SaveVariable("%MONEY%", moneyCollected);
        }

        //gui
        awardText.text = "+" + awardForThat;
        // Resets position, timer and both colors, because a fade in progress may have left them
        // moved or transparent; a new award restarts the animation from the beginning.
        awardTr.anchoredPosition = startingPosition;
        signBehaviour = SignBehaviour.solid;
        timer = 0;
        goldIcon.color = goldIconDefaultColor;
        awardText.color = textDefaultColor;
        awardTr.gameObject.SetActive(true);
    }
}
