/*
 * Runs the same tap-driven booster flow for chips with id 1, spending one "salmon1" item and
 * counting the use as a turtle. After the tap it crushes the block and jelly at the tapped cell,
 * kills its chip, then picks a sweep from the chip's chipType: "HLineBomb" runs HLineImpact,
 * "VLineBomb" runs CrossCrush, anything else runs HLineCrush. Each sweep first flags chips busy
 * with Freez and only then crushes cell by cell with Crush, waiting between steps. Logic waits for
 * the chosen sweep before raising EventCounter and destroying itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Berry.Utils;
using SkillAnimationName = SitoAnimationAssistant.SkillAnimationNameType;

public class BoosterHLine : IBoosterLogic
{
    public Animation spoon;

    public BoosterHLine()
    {
    }

    public override IEnumerator Logic()
    {
        spoon.gameObject.SetActive(false);
        yield return StartCoroutine(Utils.WaitFor(() => SessionAssistant.main.CanIWait(), 0.1f));
        foreach (Transform slot in GameObject.Find("Slots").transform)
        {
            if (slot.GetComponent<Slot>() && slot.GetComponent<Slot>().chip != null)
            {
                slot.GetComponent<Slot>().chip.StopFlash();
            }
        }
        int2 key = new int2();
        int pickNumber = 1;
        List<Slot> pickSlots = new List<Slot>();
        for (key.x = 0; key.x < LevelProfile.main.width; key.x++)
        {
            for (key.y = 0; key.y < LevelProfile.main.height; key.y++)
            {
                Slot s = Slot.GetSlot(key);
                if (s && s.chip && s.chip.id == pickNumber)
                {
                    pickSlots.Add(s);
                    yield return null;
                }
            }
        }
        foreach (var ps in pickSlots)
        {
            ps.chip.Flashing();
        }
        SessionAssistant.main.m_IsSalmonWait = true;
        Slot target = null;
        while (true)
        {
            if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended))
            {
                target = ControlAssistant.main.GetSlotFromTouch();
                // Only a tap on a chip with id 1 is kept; any other tap clears target and the loop
                // keeps polling.
                if (target != null && (!target.chip || target.chip.id != pickNumber))
                {
                    target = null;
                }
            }
            if (target != null)
            {
                // Sugar chips are not acted on; target stays set until another tap replaces it.
                if (!target.chip || target.chip.chipType != "Sugar")
                {
                    // Flashing is stopped on every chip again before the effect starts.
                    foreach (Transform slot in GameObject.Find("Slots").transform)
                    {
                        if (slot.GetComponent<Slot>() && slot.GetComponent<Slot>().chip != null)
                        {
                            slot.GetComponent<Slot>().chip.StopFlash();
                        }
                    }
                    UIAssistant.main.ShowPage("Field");
                    TutorialActionPlay();
                    SessionAssistant.main.m_IsSalmonWait = false;
                    AudioAssistant.Shot("SalmonKame");
                    ActiveSkillControl asc = FindObjectOfType<ActiveSkillControl>().GetComponent<ActiveSkillControl>();
                    asc.ChangeSkillImage(SitoAnimationAssistant.main.GetSkillSitoSprite((int)SkillAnimationName.Hline));
                    yield return StartCoroutine(asc.ActiveSkill());
                    // Paired with the decrement after the spoon animation. The item is spent only
                    // after ActiveSkill has finished.
                    CPanel.uiAnimation++;
                    ProfileAssistant.main.local_profile["salmon1"]--;
                    ItemCounter.RefreshAll();
                    ProjectParameters.main.chip_accele = 0f;
                    SessionAssistant.main.ChipAccele();
                    // 対象のマスを爆破
                    FieldAssistant.main.BlockCrush(target.coord, true, false);
                    FieldAssistant.main.JellyCrush(target.coord);
                    if (target.chip) target.chip.ActiveSkillDead(SitoAnimationAssistant.main.GetSitoAnimList((int)SkillAnimationName.Hline));
                    // 縦横直線ならいきつさせる
                    if (target.chip && target.chip.chipType == "HLineBomb")
                    {
                        yield return StartCoroutine(HLineImpact(target));
                    }
                    else if (target.chip && target.chip.chipType == "VLineBomb")
                    {
                        yield return StartCoroutine(CrossCrush(target));
                    }
                    else
                    {
                        yield return StartCoroutine(HLineCrush(target));
                    }
                    SessionAssistant.main.EventCounter();
                    while (spoon.isPlaying) yield return 0;
                    spoon.gameObject.SetActive(false);
                    CPanel.uiAnimation--;
                    break;
                }
            }
            yield return 0;
        }
        UIAssistant.main.ShowPage("Field");
        SessionAssistant.main.m_LevelPlayerData.sito.turtle++;
        Destroy(gameObject);
    }

    /// <summary>
    /// Sweeps all four sides of the target. count starts at 4 only to enter each loop, then counts
    /// the sides whose call returned true at the current distance, and a loop ends at the first
    /// distance where all four return false. For example, if Right last returns true at 5 and the
    /// other sides stop earlier, both passes run distances 1 to 6. The Freez pass runs without
    /// waiting, so the whole cross is flagged busy before the Crush pass starts at 0.05 seconds per
    /// step.
    /// </summary>
    IEnumerator CrossCrush(Slot target)
    {
        List<Side> sides = new List<Side>(new Side[] { Side.Left, Side.Right, Side.Top, Side.Bottom });
        int count = 4;
        for (int i = 1; count > 0; ++i)
        {
            count = 0;
			foreach (var side in sides)
			{
				if (BoosterHLine.Freez(target.coord + Utils.SideOffset(side) * i))
				{
					++count;
				}
			}
        }
        count = 4;
        for (int path = 1; count > 0; ++path)
        {
            count = 0;
            yield return new WaitForSeconds(0.05f);
            foreach (var side in sides)
            {
                if (BoosterHLine.Crush(target.coord + Utils.SideOffset(side) * path))
                {
                    ++count;
                }
            }
        }
    }

    /// <summary>
    /// Spawns SimpleCrossMixEffect at the target chip, plays it with a sound, and destroys the wave
    /// children for sides missing from _sides, here Top and Bottom. Freez covers distances 0 to 11
    /// on each side: each cell plus its neighbours toward RotateSide(side, 2) and RotateSide(side,
    /// -2). Crush then hits the same three cells per side at a fixed 12-cell reach, ignoring return
    /// values and passing the target chip's jamType.
    /// </summary>
    IEnumerator HLineImpact(Slot target)
    {
        Transform effect = ContentAssistant.main.GetItem("SimpleCrossMixEffect").transform;
        effect.SetParent(Slot.folder);
        effect.position = target.chip.transform.position;
        effect.GetComponent<Animation>().Play();
        AudioAssistant.Shot("CrossBombCrush");
        List<Side> sides = new List<Side>(new Side[] { Side.Left, Side.Right });
        List<Side> _sides = new List<Side>(sides);
        if (!_sides.Contains(Side.Left)) Destroy(effect.Find("WaveLeft").gameObject);
        if (!_sides.Contains(Side.Right)) Destroy(effect.Find("WaveRight").gameObject);
        if (!_sides.Contains(Side.Top)) Destroy(effect.Find("WaveTop").gameObject);
        if (!_sides.Contains(Side.Bottom)) Destroy(effect.Find("WaveBottom").gameObject);
        Action<int2> Wave = coord =>
		{
			Slot s = Slot.GetSlot(coord);
		};
        for (int i = 0; i < 12; ++i)
		{
            foreach (var side in _sides)
			{
				Freez(target.chip.slot.coord + Utils.SideOffset(side) * i);
				Freez(target.chip.slot.coord + Utils.SideOffset(side) * i + Utils.SideOffset(Utils.RotateSide(side, 2)));
				Freez(target.chip.slot.coord + Utils.SideOffset(side) * i + Utils.SideOffset(Utils.RotateSide(side, -2)));
			}
		}

		// Distance 1 is crushed here on every side in Utils.allSides, which is why the band loop
		// below starts at path 2.
		foreach (var side in Utils.allSides)
		{
			Crush(target.chip.slot.coord + Utils.SideOffset(side), target.chip.jamType);
		}

        Wave(target.chip.slot.coord);
		for (int path = 2; path < 12; ++path)
		{
			foreach (var side in _sides)
			{
				Crush(target.chip.slot.coord + Utils.SideOffset(side)*path, target.chip.jamType);
				Crush(target.chip.slot.coord + Utils.SideOffset(side)*path + Utils.SideOffset(Utils.RotateSide(side, 2)), target.chip.jamType);
				Crush(target.chip.slot.coord + Utils.SideOffset(side)*path + Utils.SideOffset(Utils.RotateSide(side, -2)), target.chip.jamType);
                Wave(target.chip.slot.coord + Utils.SideOffset(side)*path);
			}
			// One 0.05-second wait per distance, so the band widens outward step by step.
			yield return new WaitForSeconds(0.05f);
		}
    }

    /// <summary>
    /// Uses the same two-pass, count-driven stop as CrossCrush, but only to the left and right and
    /// with a shorter 0.02-second step.
    /// </summary>
    IEnumerator HLineCrush(Slot target)
    {
        List<Side> sides = new List<Side>(new Side[] { Side.Left, Side.Right });
        int count = 4;
        for (int i = 1; count > 0; ++i)
        {
            count = 0;
			foreach (var side in sides)
			{
				if (BoosterHLine.Freez(target.coord + Utils.SideOffset(side) * i))
				{
					++count;
				}
			}
        }
        count = 4;
        for (int path = 1; count > 0; ++path)
        {
            count = 0;
            yield return new WaitForSeconds(0.02f);
            foreach (var side in sides)
            {
                if (BoosterHLine.Crush(target.coord + Utils.SideOffset(side) * path))
                {
                    ++count;
                }
            }
        }
    }

    /// <summary>
    /// Same as the other boosters' Crush, except that BlockCrush gets (true, true) and the chip
    /// dies with the Hline animation. Its return value drives the stop condition in CrossCrush and
    /// HLineCrush.
    /// </summary>
    public static bool Crush(int2 coord, string jamType = "")
	{
		Slot s = Slot.GetSlot(coord);
        FieldAssistant.main.BlockCrush(coord, true, true);
        FieldAssistant.main.JellyCrush(coord);
		if (s) Jam.JamIt(s, jamType);
		if (s && s.chip)
		{
			Chip chip = s.chip;
            chip.ActiveSkillDead(SitoAnimationAssistant.main.GetSitoAnimList((int)SkillAnimationName.Hline));
		}
		return coord.IsItHit(0, 0, LevelProfile.main.width - 1, LevelProfile.main.height - 1);
	}

    /// <summary>
    /// Flags a chip busy under the same conditions as the other Freez helpers. The sweeps count its
    /// return value, not whether a chip was flagged.
    /// </summary>
    public static bool Freez(int2 coord)
	{
		Slot s = Slot.GetSlot(coord);
		if (s && s.chip && !s.chip.busy && s.chip.destroyable)
		{
			if (!(s.block && s.block is Branch)) {
                s.chip.busy = true;
            }
		}
		return coord.IsItHit(0, 0, LevelProfile.main.width - 1, LevelProfile.main.height - 1);
	}
}
