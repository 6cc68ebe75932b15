/*
 * Fetches a remote file into the temporary cache, and separately fills a name-keyed sprite
 * dictionary from the Resources folder RoomItemTexture. Callers run LoadAssetBundleCoroutine and
 * Load as coroutines before asking for sprites, and each sprite can be taken out only once.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class AssetBundleManager : MonoBehaviour
{
	/// <summary>
	/// Keyed by sprite name; GetSpriteFromAssetBundle removes entries as it hands them out.
	/// </summary>
	Dictionary< string, Sprite > m_spriteDic = new Dictionary< string, Sprite >();

	public IEnumerator LoadAssetBundleCoroutine()
	{
		string url = "https://files.example/s/roomitem?dl=1";

		yield return StartCoroutine( Download( url ) );
	}

	IEnumerator Download( string _url )
	{
		string path = Application.temporaryCachePath + "/img.unity3d";

		using( WWW www = new WWW( _url ) )
		{
			yield return www;

			// A failed download keeps the cached file.
			if( !string.IsNullOrEmpty( www.error ) )
			{
				yield break;
			}

			// File.Delete does not throw when no cached file exists yet, so the first download
			// also reaches the write.
			File.Delete( path );
			File.WriteAllBytes( path, www.bytes );
		}
	}

	public Dictionary< string, Sprite > GetAllSprite()
	{
		// An empty dictionary yields a fresh empty one; otherwise callers get the live dictionary,
		// which later removals change.
		if( m_spriteDic.Count == 0 )
		{
			return new Dictionary< string, Sprite >();
		}

		return m_spriteDic;
	}

	public Sprite GetSpriteFromAssetBundle( string _assetName )
	{
		if( !m_spriteDic.ContainsKey( _assetName ) )
		{
			Debug.Log( "AssetBundleManager.cs : 指定したアセット名のSpriteはありませんでした。 : " + _assetName );
			return Sprite.Create( new Texture2D( 1, 1 ), new Rect( 0f, 0f, 1f, 1f ), new Vector2( 0.5f, 0.5f ) );
		}

		Sprite sprite = m_spriteDic[ _assetName ];
		// Removing the entry means a second request for the same name gets the 1x1 placeholder
		// above.
		m_spriteDic.Remove( _assetName );

		return sprite;
	}

	public IEnumerator Load()
	{
		m_spriteDic.Clear();

		List< Sprite > sprites = Resources.LoadAll< Sprite >( "RoomItemTexture" ).ToList();

		foreach( Sprite sprite in sprites )
		{
			// Add throws on a duplicate name, so sprite names under RoomItemTexture must be
			// unique; the 0.1 s wait per sprite spreads loading over frames, so 20 sprites take
			// about 2 s.
			m_spriteDic.Add( sprite.name, sprite );
			yield return new WaitForSeconds(0.1f);
		}

		sprites.Clear();
	}
}
