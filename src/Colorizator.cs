/*
 * Animates a renderer's material colour as a highlight aura on an Item. Start records the material
 * colour as the target and, unless the paint type is constant, begins from transparent. Update
 * then fades in, pulses or decays the colour according to paintType. StartDie switches to decay,
 * after which the aura removes itself from its parent's myColorizators list and destroys itself.
 * glowingOnce does the same after one second.
 */
using UnityEngine;
using System.Collections.Generic;

public class Colorizator : MonoBehaviour {
    [HideInInspector]
    public enum AuraType
    {
        correctDetailPlace,
        detailFitsInstrument,
        wrongInstrument,
        selectedDetail,
        corruptedDetail,
        blockerDetail,
        detailConnected,
        possibleDetailPlace,


        /// <summary>
        /// Aura kinds sit in separate numeric ranges, and StartDie sets thisAuraIsDying.
        /// </summary>
        dontNeedThisMaterial = 100,
        thisAuraIsDying = 101,

        tutorialFocus = 200,
        advice = 201,

    }
    Renderer rend;
    Color targetColor;
    public AuraType auraType;
    public enum PaintType { constant, glowing, rising, decay, glowingOnce }
    public PaintType paintType = PaintType.rising;
    float bornTimer;
    public Item myParent;
    Color transpar;
    void Start()
    {
        rend = GetComponent<Renderer>();
        targetColor = rend.material.color;
        bornTimer = Time.time;
        // Halfway between transparent and the full colour, this is the lower bound of the glowing
        // pulse.
        transpar = Color.Lerp(AllColors.Instance.transpar, targetColor, 0.5f);

        if (paintType != PaintType.constant)
            rend.material.color = AllColors.Instance.transpar;
    }

    public void StartDie()
    {
        // Repeat calls are ignored once the aura is decaying, so the two-second removal timer is
        // not restarted.
        if (paintType != PaintType.decay)
        {
            bornTimer = Time.time;
            paintType = PaintType.decay;
            auraType = AuraType.thisAuraIsDying;
            targetColor = AllColors.Instance.transpar;
        }
    }

    void Remove()
    {
        if (myParent.myColorizators.Contains(this))
        {
            myParent.myColorizators.Remove(this);
        }
        else
        {
            Debug.Log("Something wrong!");
        }
        Destroy(gameObject);
    }

    float dt;
    void Update()
    {
        // Pressing W starts the fade-out of every aura that has this component.
        if (Input.GetKeyDown(KeyCode.W))
        {
            StartDie();
        }
        if (paintType == PaintType.constant) return;
        dt = Time.time - bornTimer;
        if (paintType == PaintType.glowing)
        {
            // For the first half second the colour fades in from transparent, with dt reaching 0.5
            // to give half strength. After that it ping-pongs between transpar and the target, one
            // full cycle per second.
            if (dt < 0.5f)
                rend.material.color = Color.Lerp(AllColors.Instance.transpar, targetColor, dt);
            else
                rend.material.color = Color.Lerp(transpar, targetColor, Mathf.PingPong((Time.time - bornTimer)*2, 1));
        }
        else if (paintType == PaintType.rising)
        {
            rend.material.color = Color.Lerp(rend.material.color, targetColor, Time.deltaTime);
        }
        else if (paintType == PaintType.glowingOnce)
        {
            rend.material.color = Color.Lerp(AllColors.Instance.transpar, targetColor, Mathf.PingPong((Time.time - bornTimer) * 2, 1));
            // At one second the ping-pong argument is 2, which brings the colour back to
            // transparent just as the aura is removed.
            if (Time.time - bornTimer > 1)
            {
                Remove();
            }
        }
        else if (paintType == PaintType.decay)
        {
            rend.material.color = Color.Lerp(rend.material.color, targetColor, Time.deltaTime*3);
            // Lerping by 3 times deltaTime moves the colour toward transparent, and after two
            // seconds the aura is removed.
            if (Time.time - bornTimer > 2)
            {
                Remove();
            }
        }
    }
}
