/*
 * Runs a lightning booster as a coroutine that needs no tap. Once the session allows waiting, it
 * shows the field, plays thunder sounds and a Live2D action, collects every existing slot on the
 * board, and strikes random ones, destroying blocks, jelly and chips there. Afterwards it raises
 * EventCounter, increments the thunder count, waits for the spoon animation and destroys its own
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Berry.Utils;
using SkillAnimationName = SitoAnimationAssistant.SkillAnimationNameType;

public class BoosterLightning : IBoosterLogic
{
    /// <summary>
    /// Bounds loop iterations, not strikes: a pick that lands on an empty slot removes it and uses
    /// up an iteration without a strike, so if 10 picks hit empty slots at most 40 chips are
    /// struck.
    /// </summary>
    private const int DESTROY_COUNTER = 50;
    public Animation spoon;
    private bool m_IsPushed;

    void Start()
    {
        m_IsPushed = false;
    }

    public override IEnumerator Logic()
    {
        spoon.gameObject.SetActive(false);
        yield return StartCoroutine(Utils.WaitFor(() => SessionAssistant.main.CanIWait(), 0.1f));

        ONKPLightningManager olm = FindObjectOfType<ONKPLightningManager>().GetComponent<ONKPLightningManager>();

        while (true)
        {
            // m_IsPushed is set just before its check, so the body runs on the first pass and ends
            // with break.
            m_IsPushed = true;
            if (m_IsPushed)
            {
                UIAssistant.main.ShowPage("Field");
                CPanel.uiAnimation++;
                AudioAssistant.Shot("VoiceThunder");
                AudioAssistant.Shot("Thunder");
                Live2DAssistant.main.CharaPriorityAction(Live2DCharaType.OnyankoPon, 1);
                ItemCounter.RefreshAll();
                ProjectParameters.main.chip_accele = 0f;
                SessionAssistant.main.ChipAccele();
                // 対象のマスを抽出
                int2 key = new int2();
                List<Slot> deathSlots = new List<Slot>();
                for (key.x = 0; key.x < LevelProfile.main.width; key.x++)
                {
                    for (key.y = 0; key.y < LevelProfile.main.height; key.y++)
                    {
                        Slot s = Slot.GetSlot(key);
                        if (s != null)
                        {
                            deathSlots.Add(s);
                        }
                    }
                }
                for (int i = 0; i < DESTROY_COUNTER; i++)
                {
                    int rnd;
                    if (deathSlots.Count == 0)
                    {
                        break;
                    }
                    // Each slot is picked at most once, because it is removed from deathSlots
                    // after the pick whether or not it held a chip.
                    rnd = UnityEngine.Random.Range(0, deathSlots.Count);
                    if (deathSlots[rnd].chip == null)
                    {
                        deathSlots.RemoveAt(rnd);
                        continue;
                    }
                    Vector3 targetPos = deathSlots[rnd].gameObject.transform.position;
                    // The bolt starts at a fixed world height of 4.5 above the slot's x position.
                    olm.PlayLightning(new Vector3(targetPos.x, 4.5f, 0), targetPos);
                    FieldAssistant.main.BlockCrush(deathSlots[rnd].coord, true, false);
                    FieldAssistant.main.JellyCrush(deathSlots[rnd].coord);
                    // Crush calls BlockCrush again, this time with (false, true), and JellyCrush
                    // again, after the calls just above.
                    Crush(deathSlots[rnd].coord);
                    deathSlots.RemoveAt(rnd);
                    yield return new WaitForSeconds(0.05f);
                }
                // 各破壊後演出
                yield return new WaitForSeconds(0.1f);
                SessionAssistant.main.EventCounter();
                SessionAssistant.main.m_ThunderCount++;
                while (spoon.isPlaying) yield return 0;
                spoon.gameObject.SetActive(false);
                CPanel.uiAnimation--;
                break;
            }
            yield return 0;
        }
        UIAssistant.main.ShowPage("Field");
        Destroy(gameObject);
    }
    /// <summary>
    /// Unlike the other boosters' Crush, this gives the chip a score of 8 and the given jamType,
    /// then calls DestroyChip with no skill animation. It returns IsItHit against the board
    /// rectangle.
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
            chip.SetScore(8f);
            chip.jamType = jamType;
            chip.DestroyChip();
        }
        return coord.IsItHit(0, 0, LevelProfile.main.width - 1, LevelProfile.main.height - 1);
    }

    /// <summary>
    /// Flags a destroyable, idle chip busy unless its slot's block is a Branch, and returns the
    /// board bounds check.
    /// </summary>
    public static bool Freez(int2 coord)
    {
        Slot s = Slot.GetSlot(coord);
        if (s && s.chip && !s.chip.busy && s.chip.destroyable)
        {
            if (!(s.block && s.block is Branch))
            {
                s.chip.busy = true;
            }
        }
        return coord.IsItHit(0, 0, LevelProfile.main.width - 1, LevelProfile.main.height - 1);
    }
}
