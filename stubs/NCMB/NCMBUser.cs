// Stand-in for the mobile backend SDK: a user account, kept under <DataPath>/users/.
using System;
using System.IO;

namespace NCMB
{
	/// <summary>
	/// Unlike the NCMB SDK, which sends requests to the mobile backend, this stub keeps users in a
	/// local folder and runs the callback before the method returns.
	/// </summary>
	public class NCMBUser : NCMBObject
	{
		const string USER_NAME = "userName";
		const string PASSWORD = "password";

		public static NCMBUser CurrentUser { get; private set; }

		public string UserName
		{
			get { return ContainsKey(USER_NAME) ? Convert.ToString(this[USER_NAME]) : null; }
			set { this[USER_NAME] = value; }
		}

		public string Password { private get; set; }

		public NCMBUser() : base("user")
		{
		}

		internal override string Folder
		{
			get { return Path.Combine(NCMBSettings.DataPath, "users"); }
		}

		public void SignUpAsync(NCMBCallback callback)
		{
			NCMBException error = NCMBSettings.Unreachable();
			if (error == null && (string.IsNullOrEmpty(UserName) || string.IsNullOrEmpty(Password)))
			{
				error = new NCMBException("A user needs a name and a password.");
			}
			if (error == null && Find(UserName) != null)
			{
				error = new NCMBException("The user name is already taken: " + UserName);
			}
			if (error == null)
			{
				this[PASSWORD] = Password;
				Save();
				CurrentUser = this;
			}
			if (callback != null)
			{
				callback(error);
			}
		}

		public static void LogInAsync(string name, string password, NCMBCallback callback)
		{
			NCMBException error = NCMBSettings.Unreachable();
			if (error == null)
			{
				NCMBUser user = Find(name);
				if (user != null && Equals(user[PASSWORD], password))
				{
					CurrentUser = user;
				}
				else
				{
					error = new NCMBException("Wrong user name or password.");
				}
			}
			if (callback != null)
			{
				callback(error);
			}
		}

		public static void LogOutAsync(NCMBCallback callback)
		{
			NCMBException error = NCMBSettings.Unreachable();
			if (error == null)
			{
				CurrentUser = null;
			}
			if (callback != null)
			{
				callback(error);
			}
		}

		static NCMBUser Find(string name)
		{
			string folder = Path.Combine(NCMBSettings.DataPath, "users");
			if (name == null || !Directory.Exists(folder))
			{
				return null;
			}
			foreach (string file in Directory.GetFiles(folder, "*.json"))
			{
				NCMBUser user = new NCMBUser();
				user.Read(file);
				if (user.UserName == name)
				{
					return user;
				}
			}
			return null;
		}
	}
}
