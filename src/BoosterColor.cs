/*
 * Runs a one-shot booster as a coroutine. Once the session allows waiting, it stops all flashing,
 * makes every chip with id 4 flash and waits for the player to tap one of them. On a valid tap it
 * plays the skill animation and spends one "salmon4" item. It then adds a powerup of the tapped
 * chip's type at every other slot whose chip shares the tapped chip's id, and crushes the blocks
 * and jelly under the other id-4 chips before killing them and the tapped chip. It finally counts
 * the use as a hamster and destroys its own object; the static Crush and Freez helpers work on
 * single cells.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Berry.Utils;
using SkillAnimationName = SitoAnimationAssistant.SkillAnimationNameType;

public class BoosterColor : IBoosterLogic
{
    public Animation spoon;

    public BoosterColor()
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
        // key is a single int2 that every board scan below mutates, walking x over the level width
        // and y over the height, column by column.
        int2 key = new int2();
        int pickNumber = 4;
        List<Slot> pickSlots = new List<Slot>();
        for (key.x = 0; key.x < LevelProfile.main.width; key.x++)
        {
            for (key.y = 0; key.y < LevelProfile.main.height; key.y++)
            {
                Slot s = Slot.GetSlot(key);
                if (s && s.chip && s.chip.id == pickNumber)
                {
                    pickSlots.Add(s);
                    // Yields one frame per matching chip, so the scan spreads over as many frames
                    // as there are id-4 chips.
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
            // A left click pressed this frame or the first touch ending counts as a tap. A tap on
            // an empty slot or on a chip with another id resets target, so the loop keeps waiting.
            if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended))
            {
                target = ControlAssistant.main.GetSlotFromTouch();
                if (target != null && (!target.chip || target.chip.id != pickNumber))
                {
                    target = null;
                }
            }
            if (target != null)
            {
                // A "Sugar" chip is not acted on: target stays set and is checked again each frame
                // until a new tap replaces it.
                if (!target.chip || target.chip.chipType != "Sugar")
                {
                    UIAssistant.main.ShowPage("Field");
                    TutorialActionPlay();
                    SessionAssistant.main.m_IsSalmonWait = false;
                    AudioAssistant.Shot("SalmonHamster");
                    ActiveSkillControl asc = FindObjectOfType<ActiveSkillControl>().GetComponent<ActiveSkillControl>();
                    asc.ChangeSkillImage(SitoAnimationAssistant.main.GetSkillSitoSprite((int)SkillAnimationName.Hamster));
                    yield return StartCoroutine(asc.ActiveSkill());
                    // uiAnimation is raised here and lowered only after the spoon animation ends,
                    // so the two must stay paired; the item is spent only after ActiveSkill has
                    // finished.
                    CPanel.uiAnimation++;
                    ProfileAssistant.main.local_profile["salmon4"]--;
                    ItemCounter.RefreshAll();
                    ProjectParameters.main.chip_accele = 0f;
                    SessionAssistant.main.ChipAccele();
                    // 演出
                    yield return new WaitForSeconds(0.1f);
                    // 対象のチップを吸着
                    List<Chip> deathChips = new List<Chip>();
                    // The first pass skips the tapped cell and adds powerups at matching slots.
                    // The second pass then rescans the board for id-4 chips, again skipping the
                    // tapped cell.
                    for (key.x = 0; key.x < LevelProfile.main.width; key.x++)
                    {
                        for (key.y = 0; key.y < LevelProfile.main.height; key.y++)
                        {
                            if (key == target.coord)
                            {
                                continue;
                            }
                            Slot s = Slot.GetSlot(key);
                            if (s && s.chip && target.chip && s.chip.id == target.chip.id)
                            {
                                FieldAssistant.main.AddPowerup(s.coord, target.chip.chipType);
                            }
                        }
                    }
                    for (key.x = 0; key.x < LevelProfile.main.width; key.x++)
                    {
                        for (key.y = 0; key.y < LevelProfile.main.height; key.y++)
                        {
                            if (key == target.coord)
                            {
                                continue;
                            }
                            Slot s = Slot.GetSlot(key);
                            if (s && s.chip && s.chip.id == pickNumber)
                            {
                                deathChips.Add(s.chip);
                            }
                        }
                    }
                    SessionAssistant.main.EventCounter();
                    foreach (Chip ch in deathChips)
                    {
                        // Each collected chip has its block and jelly crushed at its current slot
                        // before it dies with the Hamster animation.
                        FieldAssistant.main.BlockCrush(ch.slot.coord, true, false);
                        FieldAssistant.main.JellyCrush(ch.slot.coord);
                        ch.ActiveSkillDead(SitoAnimationAssistant.main.GetSitoAnimList((int)SkillAnimationName.Hamster));
                    }
                    // The tapped chip dies last, and only if its slot still holds a chip.
                    if (target.chip)
                    {
                        target.chip.ActiveSkillDead(SitoAnimationAssistant.main.GetSitoAnimList((int)SkillAnimationName.Hamster));
                    }
                    while (spoon.isPlaying) yield return 0;
                    spoon.gameObject.SetActive(false);
                    CPanel.uiAnimation--;
                    break;
                }
            }
            yield return 0;
        }
        UIAssistant.main.ShowPage("Field");
        // Reached only through the break after a handled tap.
        SessionAssistant.main.m_LevelPlayerData.sito.hamster++;
        Destroy(gameObject);
    }

    /// <summary>
    /// Crushes the block and jelly at coord, jams the slot with jamType when a slot exists, and
    /// kills any chip there with the Hamster animation. It returns IsItHit for coord against the
    /// rectangle 0..width-1, 0..height-1 of the level.
    /// </summary>
    public static bool Crush(int2 coord, string jamType = "")
    {
        Slot s = Slot.GetSlot(coord);
		FieldAssistant.main.BlockCrush(coord, false, true);
        FieldAssistant.main.JellyCrush(coord);
		if (s) Jam.JamIt(s, jamType);
		if (s && s.chip)
		{
			Chip chip = s.chip;
            chip.ActiveSkillDead(SitoAnimationAssistant.main.GetSitoAnimList((int)SkillAnimationName.Hamster));
		}
		return coord.IsItHit(0, 0, LevelProfile.main.width - 1, LevelProfile.main.height - 1);
    }

    /// <summary>
    /// Marks a chip busy only if it is destroyable, not already busy, and its slot's block is not a
    /// Branch. The same bounds check as Crush is returned whether or not anything was marked.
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
