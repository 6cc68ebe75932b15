/*
 * Exposes the private m_mapFirstMap array through the read-only MapFirstMap property and declares
 * a static main field.
 */
using UnityEngine;

public class WarpMapAssistant : MonoBehaviour {
	public static WarpMapAssistant main;

	//マップ毎に最初のマップを登録
	private int[] m_mapFirstMap;

	public int[] MapFirstMap {
		get {return m_mapFirstMap;}
	}

	private void Start() {}
	private void Update() {}
}
