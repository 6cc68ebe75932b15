/*
 * Activates one randomly chosen image from the serialized set and hides the rest, picking again
 * each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Room
{
	public class RoomOnkp : MonoBehaviour
	{
		[ SerializeField ]
		Image[] m_roomOnkpImage;

		void Start()
		{
			// With no images the object deactivates itself, and ChangeImage then loops zero times.
			if( m_roomOnkpImage.Length == 0 )
			{
				gameObject.SetActive( false );
			}
			ChangeImage();
		}

		void OnEnable()
		{
			ChangeImage();
		}

		void Update(){}

		/// <summary>
		/// おんきゅぴの衣装をランダムで決定
		/// </summary>
		void ChangeImage()
		{
			// Random.Range with int bounds excludes the upper one, so with 3 images rnd is 0, 1 or
			// 2, each equally likely.
			int rnd = Random.Range( 0, m_roomOnkpImage.Length );

			for( int i = 0; i < m_roomOnkpImage.Length; i++ )
			{
				if( rnd == i )
				{
					m_roomOnkpImage[ i ].gameObject.SetActive( true );
				}
				else
				{
					m_roomOnkpImage[ i ].gameObject.SetActive( false );
				}
			}
		}
	}
}
