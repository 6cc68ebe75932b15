using System.Collections.Generic;
using UnityEngine;
using Berry.Utils;

/// <summary>
/// Builds the board of LevelProfile.main (the root "Slots" with a "Slot_XxY" child a cell) and
/// crushes what lies on it.
/// </summary>
public class FieldAssistant : MonoBehaviour
{
	public static FieldAssistant main;

	void Awake()
	{
		main = this;
	}

	public void CreateField()
	{
		RemoveField();
		LevelProfile profile = LevelProfile.main;

		GameObject root = new GameObject("Slots");
		Slot.folder = root.transform;

		for (int x = 0; x < profile.width; x++)
		{
			for (int y = 0; y < profile.height; y++)
			{
				string cell = profile.GetCell(x, y);
				if (cell == "-")
					continue;
				int2 coord = new int2(x, y);
				GameObject o = new GameObject("Slot_" + x + "x" + y);
				o.transform.SetParent(root.transform);
				o.transform.position = ConvertAssistant.ToPosition(coord, profile.width, profile.height);
				o.AddComponent<BoxCollider2D>().size = Vector2.one;
				Slot slot = o.AddComponent<Slot>();
				slot.coord = coord;
				Slot.all[coord] = slot;
			}
		}
		SlotGravity.Reshading();
		if (GameCamera.main)
		{
			GameCamera.main.transform.position = new Vector3(0f, 0f, -10f);
			GameCamera.main.OnScreenResize();
		}

		foreach (Slot slot in Slot.all.Values)
		{
			string cell = profile.GetCell(slot.x, slot.y);
			char c = cell[0];
			if (c == 'A' || c == 'C')
				AddBlock(slot, c == 'A' ? "Apple" : "Cherry", cell.Length > 1 && char.IsDigit(cell[1]) ? cell[1] - '0' : 0);
			if (cell.Contains("b"))
				AddBlock(slot, "Branch", 0);
			if (cell.Contains("j"))
				AddJelly(slot, 1);
			if (cell.Contains("J"))
				AddJelly(slot, 2);
			if (cell.Contains("m"))
				Jam.JamIt(slot, "Jam A");
			if (cell.Contains("n"))
				Jam.JamIt(slot, "Jam B");
			if (c == 'S')
				CreateChip(slot, -1, "Sugar");
			else if (c >= '0' && c <= '5')
				CreateChip(slot, c - '0', "SimpleChip");
		}
		// Free cells take colours that make no line of three with what is already there.
		foreach (Slot slot in Slot.all.Values)
			if (!slot.chip && slot.CanHoldChip())
				CreateChip(slot, PickColor(slot.coord), "SimpleChip");
	}

	void RemoveField()
	{
		if (Slot.folder)
			Destroy(Slot.folder.gameObject);
		Slot.all.Clear();
	}

	/// <summary>
	/// A new chip for a slot that lost its own, falling in from a unit above.
	/// </summary>
	public Chip NewChip(Slot slot)
	{
		int id = LevelProfile.main.calmRefill ? PickColor(slot.coord) : Random.Range(0, LevelProfile.main.colorCount);
		Chip chip = CreateChip(slot, id, "SimpleChip");
		chip.transform.position = slot.transform.position + Vector3.up;
		return chip;
	}

	/// <summary>
	/// A colour that forms no line of three with the chips around the slot, when there is one.
	/// </summary>
	public int PickColor(int2 coord)
	{
		List<int> free = new List<int>();
		for (int id = 0; id < LevelProfile.main.colorCount; id++)
			if (!MakesLine(coord, id))
				free.Add(id);
		if (free.Count == 0)
			return Random.Range(0, LevelProfile.main.colorCount);
		return free[Random.Range(0, free.Count)];
	}

	bool MakesLine(int2 coord, int id)
	{
		return Count(coord, new int2(1, 0), id) + Count(coord, new int2(-1, 0), id) >= 2
			|| Count(coord, new int2(0, 1), id) + Count(coord, new int2(0, -1), id) >= 2;
	}

	int Count(int2 coord, int2 step, int id)
	{
		int n = 0;
		for (Slot s = Slot.GetSlot(coord + step); s && s.chip && s.chip.id == id; s = Slot.GetSlot(s.coord + step))
			n++;
		return n;
	}

	public Chip CreateChip(Slot slot, int id, string chipType)
	{
		GameObject o = null;
		if (chipType == "SimpleChip" && (ProfileAssistant.main.m_IsAnimColor || ProfileAssistant.main.m_IsPastelColor))
			o = ContentAssistant.main.GetItem("SimpleChip" + id);
		if (o)
			o.name = chipType;
		else
			o = new GameObject(chipType == "Sugar" ? "SugarChip" : chipType, typeof(SpriteRenderer));
		o.transform.SetParent(slot.transform);
		o.transform.localPosition = Vector3.zero;
		o.GetComponent<SpriteRenderer>().sortingLayerName = "Chips";
		if (chipType != "SimpleChip")
		{
			GameObject part = new GameObject("Chip");
			part.transform.SetParent(o.transform);
			part.transform.localPosition = Vector3.zero;
			part.AddComponent<SpriteRenderer>().sortingLayerName = "Chips";
		}
		Chip chip = o.AddComponent<Chip>();
		chip.id = id;
		chip.chipType = chipType;
		switch (chipType)
		{
		case "Sugar":
			chip.destroyable = false;
			o.AddComponent<SugarChip>();
			break;
		case "SimpleBomb":
			o.AddComponent<SimpleBomb>();
			o.AddComponent<MixSimpleBomb>();
			break;
		case "HLineBomb":
			o.AddComponent<CrossBomb>().sides = new Side[] { Side.Left, Side.Right };
			o.AddComponent<MixLineBomb>();
			break;
		case "VLineBomb":
			o.AddComponent<CrossBomb>().sides = new Side[] { Side.Top, Side.Bottom };
			o.AddComponent<MixLineBomb>();
			break;
		case "ColorBomb":
			chip.id = -1;
			o.AddComponent<UltraColorBomb>();
			o.AddComponent<MixColorBomb>();
			break;
		}
		chip.MoveTo(slot);
		return chip;
	}

	void AddBlock(Slot slot, string name, int level)
	{
		GameObject o;
		if (name == "Branch")
		{
			o = new GameObject(name);
			o.AddComponent<SpriteRenderer>();
			o.AddComponent<Branch>();
		}
		else
			o = ContentAssistant.main.GetItem(name);
		if (!o)
			return;
		o.name = name;
		o.transform.SetParent(slot.transform);
		o.transform.localPosition = Vector3.zero;
		IBlock block = o.GetComponent<IBlock>();
		block.slot = slot;
		block.level = Mathf.Clamp(level, 0, block.GetLevels() - 1);
		slot.block = block;
		block.Initialize();
	}

	void AddJelly(Slot slot, int layers)
	{
		slot.jelly = layers;
		GameObject o = new GameObject("Jelly");
		o.transform.SetParent(slot.transform);
		o.transform.localPosition = Vector3.zero;
		o.AddComponent<SpriteRenderer>().sortingOrder = -2;
	}

	/// <summary>
	/// Hits the block at coord and, with radius, the blocks beside it that near matches break.
	/// A hit without force counts once a move.
	/// </summary>
	public void BlockCrush(int2 coord, bool radius, bool force = false)
	{
		if (radius)
		{
			foreach (Side side in Utils.straightSides)
			{
				Slot near = Slot.GetSlot(coord + side.SideOffset());
				if (near && near.block && near.block.CanBeCrushedByNearSlot())
					near.block.BlockCrush(force);
			}
		}
		Slot slot = Slot.GetSlot(coord);
		if (slot && slot.block)
			slot.block.BlockCrush(force);
	}

	public void JellyCrush(int2 coord)
	{
		Slot slot = Slot.GetSlot(coord);
		if (!slot || slot.jelly <= 0)
			return;
		slot.jelly--;
		slot.SetScore(20);
		if (slot.jelly == 0)
		{
			Transform jelly = slot.transform.Find("Jelly");
			if (jelly)
				Destroy(jelly.gameObject);
		}
	}

	/// <summary>
	/// Turns the chip at coord into a chip of the given type with the same colour.
	/// </summary>
	public void AddPowerup(int2 coord, string chipType)
	{
		Slot slot = Slot.GetSlot(coord);
		if (!slot || !slot.chip || slot.chip.destroying || slot.chip.chipType == chipType)
			return;
		if (chipType == "SimpleChip" || chipType == "Sugar")
			return;
		Chip old = slot.chip;
		Chip chip = CreateChip(slot, old.id, chipType);
		chip.jamType = old.jamType;
		old.slot = null;
		Destroy(old.gameObject);
	}

	/// <summary>
	/// What a blast does to one cell: its block, its jelly, the jam of the blast and the chip on it.
	/// </summary>
	public void CrushCell(int2 coord, string jamType)
	{
		Slot slot = Slot.GetSlot(coord);
		if (!slot)
			return;
		BlockCrush(coord, false, true);
		JellyCrush(coord);
		Jam.JamIt(slot, jamType);
		if (slot.chip)
		{
			if (!string.IsNullOrEmpty(jamType))
				slot.chip.jamType = jamType;
			slot.chip.DestroyChip();
		}
	}
}
