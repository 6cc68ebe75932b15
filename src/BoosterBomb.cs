/*
 * Runs one companion bomb booster as a coroutine. It waits for SessionAssistant, lights every
 * board chip whose id equals pickNumber, then polls taps each frame until the player picks one of
 * those chips that is not Sugar. On that pick it plays the skill animation, spends one "salmon0"
 * item, kills the chosen chip and crushes around it in a pattern chosen by the chip's type, then
 * destroys its own GameObject. CPanel.uiAnimation stays raised while the effect plays, and
 * SalmonAssistant's page changes wait on that counter.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Berry.Utils;
using SkillAnimationName = SitoAnimationAssistant.SkillAnimationNameType;

public class BoosterBomb : IBoosterLogic {
	public Animation spoon;

	public override IEnumerator Logic() {
		spoon.gameObject.SetActive (false);
		// Nothing on the board is touched until Utils.WaitFor, given
		// SessionAssistant.main.CanIWait and 0.1f, finishes.
		yield return StartCoroutine (Utils.WaitFor (SessionAssistant.main.CanIWait, 0.1f));
        foreach (Transform tr in GameObject.Find("Slots").transform){
            if (tr.GetComponent<Slot>() && tr.GetComponent<Slot>().chip != null){
                tr.GetComponent<Slot>().chip.StopFlash();
            }
        }

		int2 coord = new int2();
		// pickNumber 0 is the companion index shared with SkillAnimationName.Bomb and the
		// "salmon0" count spent below; only chips with this id are candidates.
		int pickNumber = 0;
		List<Slot> pickSlots = new List<Slot> ();
		for (coord.x = 0; coord.x < LevelProfile.main.width; coord.x++) {
			for (coord.y = 0; coord.y < LevelProfile.main.height; coord.y++) {
				Slot s = Slot.GetSlot (coord);
				if (s && s.chip && s.chip.id == pickNumber) {
					pickSlots.Add (s);
					// One frame is yielded per matching chip, so the scan spreads over as many
					// frames as there are candidates.
					yield return null;
				}
			}
		}
		foreach (Slot s in pickSlots) {
			s.chip.Flashing ();
		}
        
		// m_IsSalmonWait stays true while waiting for a pick and is cleared once a valid pick
		// starts the skill.
		SessionAssistant.main.m_IsSalmonWait = true;
		Slot target = null;
		for (; ; ) {
			// A tap counts on mouse-button press or when the first touch ends; a tap on an empty
			// slot or on a chip with another id resets target to null, dropping any earlier pick.
			if (Input.GetMouseButtonDown (0) || (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Ended)) {
				target = ControlAssistant.main.GetSlotFromTouch ();
				if (target != null && (!target.chip || target.chip.id != pickNumber))
					target = null;
			}
			if (target != null) {
				// A Sugar chip is never accepted: target keeps pointing at it and the loop keeps
				// polling until a later tap replaces it.
				if (!target.chip || target.chip.chipType != "Sugar"){
					UIAssistant.main.ShowPage ("Field");
					TutorialActionPlay ();
					SessionAssistant.main.m_IsSalmonWait = false;
					AudioAssistant.Shot ("SalmonKawauso");
					ActiveSkillControl asc = FindObjectOfType<ActiveSkillControl> ().GetComponent<ActiveSkillControl> ();
					asc.ChangeSkillImage (SitoAnimationAssistant.main.GetSkillSitoSprite ((int)SkillAnimationName.Bomb));
					yield return StartCoroutine (asc.ActiveSkill ());
                    // uiAnimation is raised for the whole effect and lowered only after the spoon
                    // stops playing.
                    CPanel.uiAnimation++;
					foreach (Transform tr in GameObject.Find ("Slots").transform) {
						if (tr.GetComponent<Slot>() && tr.GetComponent<Slot>().chip != null)
							tr.GetComponent<Slot> ().chip.StopFlash ();
					}
                    // One companion 0 item is spent only after the skill animation has finished,
                    // then the item counters are redrawn.
                    ProfileAssistant.main.local_profile["salmon0"] -= 1;
                    ItemCounter.RefreshAll();
					// The target chip dies with pickNumber's animation list and chips hit by the
					// helpers use the Bomb entry; both are index 0.
					if (target.chip) target.chip.ActiveSkillDead( SitoAnimationAssistant.main.GetSitoAnimList(pickNumber));
					ProjectParameters.main.chip_accele = 0.0f;
					SessionAssistant.main.ChipAccele ();
					FieldAssistant.main.BlockCrush (target.coord, false, false);
					FieldAssistant.main.JellyCrush (target.coord);
					// SimpleBomb crushes a diamond of Manhattan radius 3, a line bomb crushes
					// along its CrossBomb sides, and any other chip, or none left, crushes only
					// the neighbours in Utils.allSides.
					if(target.chip && target.chip.chipType == "SimpleBomb") {
						SquareImpact (target);
					} else if (target.chip && (target.chip.chipType == "HLineBomb" || target.chip.chipType == "VLineBomb")) {
						LineImpact (target);
					} else {
						SquareCrush (target);
					}
					SessionAssistant.main.EventCounter ();
					while (spoon.isPlaying) {
						yield return 0;
					}
					spoon.gameObject.SetActive (false);
					CPanel.uiAnimation--;
					break;
				}
			}
			yield return 0;
		}
		UIAssistant.main.ShowPage ("Field");
        // The otter counter rises once per booster, after the loop exits through its only break.
        SessionAssistant.main.m_LevelPlayerData.sito.otter++;
		Destroy (gameObject);
	}

	void SquareCrush(Slot target) {
		foreach(Side side in Utils.allSides) {
			NeighborMustDie (target.coord + Utils.SideOffset(side), target.chip);
		}
	}

	/// <summary>
	/// Every board cell is tested; a target at (4,4) crushes (4,7) at distance 3 but not (5,7) at
	/// distance 4, at most 25 cells in all.
	/// </summary>
	void SquareImpact(Slot target) {
		int2 coord = new int2 ();
		for (coord.x = 0; coord.x < LevelProfile.main.width; coord.x++) {
			for (coord.y = 0; coord.y < LevelProfile.main.height; coord.y++) {
				if (Mathf.Abs (target.chip.slot.x - coord.x) + Mathf.Abs (target.chip.slot.y - coord.y) <= 3) {
					Crush (coord);
				}
			}
		}
	}

	/// <summary>
	/// Only the waves for the bomb's own CrossBomb sides remain, because the wave child for each of
	/// Left, Right, Top and Bottom missing from sides is destroyed.
	/// </summary>
	void LineImpact(Slot target) {
		Transform mixEffect = ContentAssistant.main.GetItem ("SimpleCrossMixEffect").transform;
		mixEffect.SetParent(Slot.folder);
		mixEffect.position = target.chip.transform.position;
		mixEffect.GetComponent<Animation> ().Play ();
		AudioAssistant.Shot ("CrossBombCrush");
		List<Side> sides = new List<Side> (target.chip.GetComponent<CrossBomb> ().sides);
		if (!sides.Contains (Side.Left))
			Destroy (mixEffect.Find ("WaveLeft").gameObject);
		if (!sides.Contains (Side.Right))
			Destroy (mixEffect.Find ("WaveRight").gameObject);
		if (!sides.Contains (Side.Top))
			Destroy (mixEffect.Find ("WaveTop").gameObject);
		if (!sides.Contains (Side.Bottom))
			Destroy (mixEffect.Find ("WaveBottom").gameObject);
		Action<int2> hitReaction = delegate(int2 coord) {
			Slot s = Slot.GetSlot (coord);
		};
		// 去勢もする
		for (int i = 0; i < 12; i++) {
			foreach (Side side in sides) {
				// For distances 0 to 11 along each side, the cell and the two cells offset by the
				// side rotated two steps either way are marked busy through Freez before anything
				// is crushed.
				Freez (target.chip.slot.coord + Utils.SideOffset (side) * i);
				Freez (target.chip.slot.coord + Utils.SideOffset (side) * i + Utils.SideOffset (Utils.RotateSide (side, 2)));
				Freez (target.chip.slot.coord + Utils.SideOffset (side) * i + Utils.SideOffset (Utils.RotateSide (side, -2)));
			}
		}
		// コマのブロック砕く
		foreach (Side side in Utils.allSides) {
			Crush (target.chip.slot.coord + Utils.SideOffset (side), target.chip.jamType);
		}
		hitReaction (target.chip.slot.coord);
		// Crushing starts at distance 2 because the target cell was handled in Logic and the
		// adjacent ring by the allSides loop above.
		for (int i = 2; i < 12; i++) {
			foreach (Side side in sides) {
				Crush (target.chip.slot.coord + Utils.SideOffset (side) * i, target.chip.jamType);
				Crush (target.chip.slot.coord + Utils.SideOffset (side) * i + Utils.SideOffset (Utils.RotateSide (side, 2)), target.chip.jamType);
				Crush (target.chip.slot.coord + Utils.SideOffset (side) * i + Utils.SideOffset (Utils.RotateSide (side, -2)), target.chip.jamType);
				hitReaction (target.chip.slot.coord + Utils.SideOffset (side) * i);
			}
		}
	}
	
	/// <summary>
	/// The chip argument is not read; block and jelly crush and the chip's death happen only when a
	/// slot exists at coord.
	/// </summary>
	void NeighborMustDie(int2 coord, Chip chip) {
		Slot s = Slot.GetSlot (coord);
		if (s) {
			if (s.chip) {
                s.chip.ActiveSkillDead( SitoAnimationAssistant.main.GetSitoAnimList((int)SkillAnimationName.Bomb));
			}
            FieldAssistant.main.BlockCrush(coord , false , false);
            FieldAssistant.main.JellyCrush(s.coord);
		}
	}

    private static Action<int2> oc;
	/// <summary>
	/// Block and jelly crush run for coord whether or not a slot exists, while jamming and chip
	/// death need one. Returns whether coord lies within (0,0)–(width−1,height−1) by int2.IsItHit.
	/// </summary>
	public static bool Crush (int2 coord, string jamType = "") {
		Slot slot = Slot.GetSlot (coord);
        FieldAssistant.main.BlockCrush(coord , false , true);
        FieldAssistant.main.JellyCrush(coord);
		if (slot) {
			Jam.JamIt (slot , jamType);
		}
		if (slot && slot.chip) { 
			Chip chip = slot.chip; 
            chip.ActiveSkillDead( SitoAnimationAssistant.main.GetSitoAnimList((int)SkillAnimationName.Bomb));
        }
		return coord.IsItHit (0, 0, LevelProfile.main.width - 1, LevelProfile.main.height - 1);
	}

	/// <summary>
	/// Marks the chip busy only if it is not already busy, is destroyable and its slot has no
	/// Branch block; returns the same bounds test as Crush.
	/// </summary>
	public static bool Freez (int2 coord) {
		Slot slot = Slot.GetSlot (coord);
		if (slot && slot.chip) {
			if (!slot.chip.busy && slot.chip.destroyable) {
				if (slot.block == null || !(slot.block is Branch)){
					slot.chip.busy = true;
				}
			}
		}
		return coord.IsItHit(0, 0, LevelProfile.main.width - 1, LevelProfile.main.height - 1);
	}
}
