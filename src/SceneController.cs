/*
 * Starts the AssetBundleManager download when the scene starts and waits for it to finish.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// アセットバンドル動作確認用
/// </summary>
public class SceneController : MonoBehaviour
{
	public AssetBundleManager assetBundleManager;

	public IEnumerator Start()
	{
		yield return StartCoroutine( assetBundleManager.LoadAssetBundleCoroutine() );
	}
}
