/*
 * Fills a scroll view with one numbered LevelWarpButton per entry counted by LevelList.main.Count
 * and scrolls to the start; Play starts the RoomWindow on the same object. Init runs from Start
 * and adds a new set of buttons on every call.
 */
using UnityEngine;
using UnityEngine.UI;
using Room;

namespace Map {
    public class LevelTripWindow : MonoBehaviour {
        [SerializeField]
        private LevelWarpButton m_levelWarpButton = null;
        [SerializeField]
        private Transform m_parent = null;
        [SerializeField]
        private Scrollbar m_scrollbar = null;

        void Start() {
            Init();
        }

        public void Init() {
            //LV分ボタンを生成してスクロールビューに入れる
            for (int i = 0; i < LevelList.main.Count; i++) {
                //Prefab作成
                GameObject o = GameObject.Instantiate(m_levelWarpButton.gameObject);
                //ボタンに番号を書き込む
                o.GetComponent<LevelWarpButton>().SetStatus(i + 1);
                //親の指定
                o.transform.SetParent(m_parent);
                //トランスフォーム
                o.transform.position = Vector3.zero;
                // SetParent keeps the world scale by default, so the local scale is reset to one
                // afterwards.
                o.transform.localScale = Vector3.one;
            }
            //最初が見えるように配置
            m_scrollbar.value = 0;
        }

        public void Play() {
            //RoomWindow取得
            RoomWindow r = GetComponent<RoomWindow>();
            //起動
            r.Play();
            //最初が見えるように配置
            m_scrollbar.value = 0;
        }

        void Update() {}
    }
}
