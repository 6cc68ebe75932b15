/*
 * Shows a clickable bonus pickup only when the current bonus stage number equals UnlockLevel.
 * OnEnable hides it, and CheckLevel reveals it with a random sprite. Clicking opens the
 * RewardBonusStage page and hands GetSitoBonus to RewardTreasure as the reward callback. That
 * callback queues a diamond message, advances to the level after UnlockLevel, hides the pickup,
 * raises the bonus key, saves and logs.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Events;
using System.Collections.Generic;

public class BonusSito : MonoBehaviour
{
    [SerializeField] int UnlockLevel;

    [SerializeField] SpriteRenderer m_Sprite;
    [SerializeField] BoxCollider2D m_BoxCollider2D;

    private void OnEnable()
    {
        m_Sprite.enabled = false;
        m_BoxCollider2D.enabled = false;
    }

    void RandomSitoSelect()
    {
        //スプライトランダム
        m_Sprite.sprite = RewardBonusStageAssistant.main.RandomSitoSelect();
        // The collider size is in local space, so at half scale the 2x2 box covers a 1x1 world
        // area.
        transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
        m_BoxCollider2D.size = new Vector2(2f, 2f);
    }

    void CheckLevel()
    {
        if (RewardBonusStageAssistant.main.GetBonusStageNumber() != UnlockLevel)
        {
            m_Sprite.enabled = false;
            m_BoxCollider2D.enabled = false;
        }
        else
        {
            m_Sprite.enabled = true;
            m_BoxCollider2D.enabled = true;

            RandomSitoSelect();

        }
    }

    //ボーナスハンド
    public void GetSitoBonus(int _listNumber)
    {
        UIAssistant.main.AddPageHistory("LevelList");
        MessageAssistant.main.SetMessageBox("[贈り物] クラウン", 1, ItemType.diamond);

        //スキップ表示
        LevelCherryAssistant.main.GetCherryTimer(UnlockLevel).ForceTimerReset();
        // With UnlockLevel 5, both the current level and the loaded cherry level become 6.
        LevelCherryAssistant.main.currentLevel = UnlockLevel + 1;
        Level.LoadCherry(UnlockLevel + 1);
        m_Sprite.enabled = false;
        m_BoxCollider2D.enabled = false;

        //キー増加
        RewardBonusStageAssistant.main.SetBonusKey();
        // Runs after SetBonusKey so the check sees the raised key.
        RewardBonusStageAssistant.main.CheckBonus();

        ProfileAssistant.main.SaveUserInventory();
        ItemCounter.RefreshAll();

        Analytics.CustomEvent("GetBonusSito", new Dictionary<string, object> { { "Get", true } });

    }
    private void OnMouseDown()
    {
        //その場限りのプレゼント発生
        UIAssistant.main.ShowPage("RewardBonusStage");
        // FindObjectOfType finds only active objects, so this lookup follows ShowPage.
        RewardTreasure _rewardPage = FindObjectOfType<RewardTreasure>().GetComponent<RewardTreasure>();
        _rewardPage.SetTreasure(new UnityAction<int>(GetSitoBonus), 0);
    }
}
