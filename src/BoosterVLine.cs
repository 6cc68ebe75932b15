/*
 * Runs a booster as a coroutine. It flashes every chip whose id is 2, waits for a tap on one of
 * them, then plays the skill image and spends one "salmon2" item from the local profile. It then
 * crushes outward from the target in a pattern picked by the chip's type. Board state is reached
 * through the singleton assistants. CPanel.uiAnimation is raised for the length of the crush so
 * that other code, such as DeleateAllBurst, can wait for it. When done, it shows the Field page,
 * counts up the rabbit total and destroys its own object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Berry.Utils;
using SkillAnimationName = SitoAnimationAssistant.SkillAnimationNameType;

public class BoosterVLine : IBoosterLogic
{
    public new Animation spoon;

    public override IEnumerator Logic()
    {
        spoon.gameObject.SetActive(false);
        yield return StartCoroutine(Utils.WaitFor(SessionAssistant.main.CanIWait, 0.1f));

        // Flashing left on any chip is cleared first, so only the candidates found below flash.
        foreach (Transform t in GameObject.Find("Slots").transform)
        {
            if (!t.GetComponent<Slot>()) continue;
            if (t.GetComponent<Slot>().chip != null) t.GetComponent<Slot>().chip.StopFlash();
        }

        int2 coord = new int2();
        // Only chips with this id are flashed, and the tap check below accepts only this id.
        int pickNumber = 2;
        List<Slot> pickSlots = new List<Slot>();

        for (coord.x = 0; coord.x < LevelProfile.main.width; coord.x++)
            for (coord.y = 0; coord.y < LevelProfile.main.height; coord.y++)
            {
                Slot s = Slot.GetSlot(coord);
                if (s && s.chip && s.chip.id == pickNumber)
                {
                    pickSlots.Add(s);
                    // Yields one frame per match, so the scan takes as many frames as there are
                    // matching chips.
                    yield return null;
                }
            }

        foreach(Slot s in pickSlots)
        {
            s.chip.Flashing();
        }

        // Stays true while waiting for a tap. It is cleared here on success, or by DeleateAllBurst
        // when the booster is cancelled.
        SessionAssistant.main.m_IsSalmonWait = true;

        Slot target = null;
        while (true)
        {
            // A mouse press or the end of the first touch picks a slot. A tap on an empty slot or
            // on a chip with another id sets target back to null, and waiting goes on.
            if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended))
            {
                target = ControlAssistant.main.GetSlotFromTouch();
                if (target != null)
                    if (!target.chip || target.chip.id != pickNumber) target = null;
            }
            if (target != null)
            {
                // A "Sugar" chip is not handled, but target keeps pointing at it until a later tap
                // replaces it.
                if (!target.chip || target.chip.chipType != "Sugar")
                {
                    UIAssistant.main.ShowPage("Field");
                    TutorialActionPlay();
                    SessionAssistant.main.m_IsSalmonWait = false;
                    AudioAssistant.Shot("SalmonUsagi");
                    GameObject asParent = Object.FindObjectOfType<ActiveSkillControl>().gameObject;
                    var asc = asParent.GetComponent<ActiveSkillControl>();
                    asc.ChangeSkillImage(SitoAnimationAssistant.main.GetSkillSitoSprite((int)SkillAnimationName.Vline));
                    yield return StartCoroutine(asc.ActiveSkill());


                    // Counted up here and back down once the spoon animation ends.
                    CPanel.uiAnimation++;
                    foreach (Transform t in GameObject.Find("Slots").transform)
                    {
                        if (!t.GetComponent<Slot>()) continue;
                        if (t.GetComponent<Slot>().chip != null) t.GetComponent<Slot>().chip.StopFlash();
                    }
                   
                    ProfileAssistant.main.local_profile["salmon2"]--;
                    ItemCounter.RefreshAll();
                    if (target.chip) target.chip.ActiveSkillDead(SitoAnimationAssistant.main.GetSitoAnimList((int)SkillAnimationName.Vline));

                    ProjectParameters.main.chip_accele = 0;
                    SessionAssistant.main.ChipAccele();

                    FieldAssistant.main.BlockCrush(target.coord, true);
                    FieldAssistant.main.JellyCrush(target.coord);

                    // The chip's type picks the pattern: VLineBomb runs VLineImpact, HLineBomb
                    // runs CrossCrush in all four directions, and anything else, including no
                    // chip, runs VLineCrush up and down.
                    if (target.chip && target.chip.chipType == "VLineBomb")
                        yield return StartCoroutine(VLineImpact(target));
                    else if (target.chip && target.chip.chipType == "HLineBomb")
                        yield return StartCoroutine(CrossCrush(target));
                    else yield return StartCoroutine(VLineCrush(target));

                    SessionAssistant.main.EventCounter();
                    while (spoon.isPlaying)
                        yield return 0;
                    spoon.gameObject.SetActive(false);
                    CPanel.uiAnimation--;
                    break;
                }

            }

            yield return 0;
        }
        UIAssistant.main.ShowPage("Field");
        SessionAssistant.main.m_LevelPlayerData.sito.rabbit++;
        Destroy(this.gameObject);
    }

    /// <summary>
    /// The effect object is parented under Slot.folder and placed on the target chip. Wave children
    /// for sides missing from the list are destroyed, so with Top and Bottom only WaveTop and
    /// WaveBottom remain.
    /// </summary>
    IEnumerator VLineImpact(Slot target)
    {
        Transform effect = ContentAssistant.main.GetItem("SimpleCrossMixEffect").transform;
        
        effect.SetParent(Slot.folder);
        effect.position = target.chip.transform.position;
        effect.GetComponent<Animation>().Play();
        AudioAssistant.Shot("CrossBombCrush");
        List<Side> sides = new List<Side>{ Side.Top, Side.Bottom };
       var _sides = new List<Side>(sides);
        if (!_sides.Contains(Side.Left))
        {
            Destroy(effect.Find("WaveLeft").gameObject);
        }
        if (!_sides.Contains(Side.Right))
        {
            Destroy(effect.Find("WaveRight").gameObject);
        }
        if (!_sides.Contains(Side.Top))
        {
            Destroy(effect.Find("WaveTop").gameObject);
        }
        if (!_sides.Contains(Side.Bottom))
        {
            Destroy(effect.Find("WaveBottom").gameObject);
        }

        System.Action<int2> Wave = delegate (int2 coord)
        {
            Slot s = Slot.GetSlot(coord);
        };

        // For 12 steps up and down, and at the two offsets given by RotateSide ±2 beside each
        // step, chips are marked busy before any crush starts.
        for (int j = 0; j < 12; j++)
        {
            foreach (Side side in _sides)
            {
                Freez(target.chip.slot.coord + side.SideOffset() * j);
                Freez(target.chip.slot.coord + side.SideOffset() * j + Utils.SideOffset(Utils.RotateSide(side, 2)));
                Freez(target.chip.slot.coord + side.SideOffset() * j + Utils.SideOffset(Utils.RotateSide(side, -2)));

            }
        }


        // The four direct neighbours are crushed at once with the target's jamType. The loop below
        // then starts at distance 2, with 0.05 s between steps.
        foreach (Side side in Utils.allSides)
        {
            Crush(target.chip.slot.coord + side.SideOffset(), target.chip.jamType);
        }
        Wave(target.chip.slot.coord);

        for (int path = 2; path < 12; path++)
        {
            foreach (Side side in _sides)
            {
                Crush(target.chip.slot.coord + side.SideOffset() * path, target.chip.jamType);
                Crush(target.chip.slot.coord + side.SideOffset() * path + Utils.SideOffset(Utils.RotateSide(side, 2)), target.chip.jamType);
                Crush(target.chip.slot.coord + side.SideOffset() * path + Utils.SideOffset(Utils.RotateSide(side, -2)), target.chip.jamType);

                Wave(target.chip.slot.coord + side.SideOffset() * path);
            }
            yield return new WaitForSeconds(0.05f);
        }
    }

    IEnumerator CrossCrush(Slot target)
    {
        List<Side> sides = new List<Side>{ Side.Left, Side.Right, Side.Top, Side.Bottom };
        int count = 4;
        int path = 1;

        // Marks chips busy outward until every direction has left the board; count starts at 4
        // only to enter the loop. On a column of 9 with the target at row 3, one side leaves at
        // step 4 and the other at step 6, so j runs from 1 to 6.
        for (int j = 1; count > 0; j++)
        {
            count = 0;
            foreach (Side side in sides) if (Freez(target.coord + side.SideOffset() * j)) count++;
        }

        count = 4;
        for (; count > 0; path++)
        {
            count = 0;
            yield return new WaitForSeconds(0.02f);
            foreach (Side side in sides) if (Crush(target.coord + side.SideOffset() * path)) count++;
        }
    }

    IEnumerator VLineCrush(Slot target)
    {
        List<Side> sides = new List<Side>{ Side.Top, Side.Bottom };
        int count = 4;
        int path = 1;

        for (int j = 1; count > 0; j++)
        {
            count = 0;
            foreach (Side side in sides) if (Freez(target.coord + side.SideOffset() * j)) count++;
        }

        count = 4;
        // Crushes one step further out per pass, waiting 0.02 s before each, and stops once all
        // directions are off the board.
        for (; count > 0; path++)
        {
            count = 0;
            yield return new WaitForSeconds(0.02f);
            foreach (Side side in sides) if (Crush(target.coord + side.SideOffset() * path)) count++;
        }
    }

    /// <summary>
    /// Crushes the block and jelly at coord, jams the slot if one exists and kills its chip with
    /// the skill animation. The return value only says whether coord lies within (0,0) to (width-1,
    /// height-1), which tells the callers when a line has left the board.
    /// </summary>
    public static bool Crush(int2 coord, string jamType = "")
    {
        Slot s = Slot.GetSlot(coord);
        FieldAssistant.main.BlockCrush(coord, true, true);
        FieldAssistant.main.JellyCrush(coord);
        if (s) Jam.JamIt(s, jamType);
        if (s && s.chip)
        {
            Chip c = s.chip;
            c.ActiveSkillDead(SitoAnimationAssistant.main.GetSitoAnimList((int)SkillAnimationName.Vline));
        }

        return coord.IsItHit(0, 0, LevelProfile.main.width - 1, LevelProfile.main.height - 1);
    }

    /// <summary>
    /// A chip is marked busy only if it is not busy already, is destroyable, and its slot has no
    /// block or a block that is not a Branch. The return value is the same bounds check as in
    /// Crush.
    /// </summary>
    public static bool Freez(int2 coord)
    {
        Slot s = Slot.GetSlot(coord);
        if (s && s.chip && !s.chip.busy && s.chip.destroyable)
            if (!s.block || !(s.block as Branch)) s.chip.busy = true;
        return coord.IsItHit(0, 0, LevelProfile.main.width - 1, LevelProfile.main.height - 1);
    }
}
