//ニフクラの「ナンバリング」はscore＋レート名で
//ニフクラのユーザー名で「ユーザーネーム」
using System.Collections.Generic;
using UnityEngine;

namespace NCMB {

	/// <summary>
	/// One user's score in the data-store class named rankName. Rows are matched by UUID, and the
	/// score is kept under the column rankName + "SCORE".
	/// </summary>
	public class Score {

        //INFO:ランキングはスコア,ユーザー名の２種類
		private const string USER_NAME = "USER_NAME";
        private const string UUID = "UUID";
        private const string SCORE = "SCORE";


		public Score(int _score, string _rankName) {
			score = _score; 
            rankName = _rankName;
		}

        public int score { get; set; }
        public string rankName { get; private set; }

        public void save() {
            NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(rankName);
            query.WhereEqualTo(UUID, UserAssistant.main.GetUUID());
            // save only updates an existing row; on error or with no row nothing is written, so
            // fetch must have created the row first. The result arrives in the callback, after
            // save has returned.
            query.FindAsync((List<NCMBObject> objList ,NCMBException e) => {
                //エラーならnull
                if (e == null && objList.Count > 0) {
                    objList[0][rankName + SCORE] = score;
                    objList[0][USER_NAME] = UserAssistant.main.GetPlayerName();
                    objList[0].SaveAsync();
                }
            });
            
        }

        public void fetch() {
            NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(rankName);
            query.WhereEqualTo(UUID, UserAssistant.main.GetUUID());
            query.FindAsync((List<NCMBObject> objList, NCMBException e) => {
                // On error score is left unchanged, and since the query is asynchronous, score is
                // not yet updated when fetch returns.
                if (e == null) {
                    //scoreが見つからないの新規登録
                    if (objList.Count == 0) {
                        // A missing row is created with the current score and player name, after
                        // which the local score is set to 0.
                        NCMBObject save = new NCMBObject(rankName);
                        save[UUID] = UserAssistant.main.GetUUID();
                        save[rankName + SCORE] = score;
                        save[USER_NAME] = UserAssistant.main.GetPlayerName();
                        save.SaveAsync();
                        //ランキングはデータが無ければ０
                        score = 0;

                    } else {
                        //ニフクラのは型がobjectになっているのでintに変換して代入 
                        score = System.Convert.ToInt32(objList[0][rankName + SCORE]);
                    }
                }
            });
        }
    }
}
