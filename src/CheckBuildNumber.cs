/*
 * Compares the app's build number with a version number fetched from the NCMB file store, and
 * reports the result through a status flag that StartControl polls. Start parses
 * Application.version, GetFile downloads the file asynchronously, and CheckData chooses between
 * the update prompt and the latest state.
 */
using UnityEngine;
using NCMB;
using System.Text;
using System.Globalization;
using UnityEngine.UI;

public class CheckBuildNumber : MonoBehaviour
{
	/// <summary>
	/// Holds 0 while waiting or while the update prompt is showing, -1 after a failed download, and
	/// 1 once the game may continue.
	/// </summary>
	private int m_GetFlag;
	private float m_BuildNumber;

	[SerializeField]
	private Animator m_Anim;

	[SerializeField]
	private Text m_ConnectText;

	private void Awake()
	{
		m_GetFlag = 0;
	}

	void Start()
	{

		// Invariant culture keeps the dot as the decimal separator, so a version such as 1.2
		// parses the same on every device locale.
		m_BuildNumber = float.Parse(Application.version, CultureInfo.InvariantCulture);
		GetFile();
	}

	void GetFile()
	{
		string version;

		NCMBFile file = new NCMBFile("ONKP_version.txt");
		file.FetchAsync((fileData, error) =>
			{
				if (error != null)
				{
					// Download failure operation
					m_GetFlag = -1;
					m_ConnectText.text = m_BuildNumber.ToString() + " not connect";
				}
				else
				{
					// The operation at the time of download success
					version = Encoding.UTF8.GetString(file.FileData);
					CheckData(version);
				}
			}
			);
	}


	public void UpdateVersion()
	{
		UniStoreOpener.OpenStore();
	}

	public void GoFlag()
	{
		m_GetFlag = 1;
		m_Anim.SetTrigger("Out");
	}

	void CheckData(string _data)
	{
		float data_f = float.Parse(_data, CultureInfo.InvariantCulture);

		m_ConnectText.text = m_BuildNumber.ToString() + " connect" + data_f + " " + m_BuildNumber;

		//アップデートしてください
		if (data_f > m_BuildNumber)
		{
			// Example: server 1.3 against build 1.2 plays the "In" animation and leaves the flag
			// at 0, so loading waits until GoFlag sets it.
			m_Anim.SetTrigger("In");

			Debug.Log("更新してください");
			m_ConnectText.text = m_BuildNumber.ToString() +" connect/update";
		}

		//最新版です
		if (data_f <= m_BuildNumber)
		{
			m_GetFlag = 1;
			Debug.Log("最新版です");
			m_ConnectText.text = m_BuildNumber.ToString() +" connect/latest";
		}
	}

	public int GetFlag()
	{
		return m_GetFlag;
	}
}
