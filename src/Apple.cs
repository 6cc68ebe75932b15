/*
 * A block with three levels, per GetLevels, that drops one level per crush and shows
 * sprites[level]. Crushes count only once per session event unless forced. When the level falls
 * below 0 the block frees its slot, scores 50 and, if the target is not yet reached, adds addpoint
 * moves and 5 seconds. It then plays its destroy animation, spawns addpoint CherryChild objects
 * and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Apple : IBlock
{
    public int addpoint;
    public GameObject m_child;

    public Sprite[] sprites;
    SpriteRenderer sr;
    int eventCountBorn;
    Animation anim;
    bool destroying;

    public string crush_effect;
    public Canvas m_Canvas;

    public override void Initialize()
    {
        sr = GetComponent<SpriteRenderer>();
        // Starting at the current event count makes the block ignore an unforced crush during the
        // event it was created in.
        eventCountBorn = SessionAssistant.main.eventCount;
        sr.sprite = sprites[level];
        anim = GetComponent<Animation>();
    }

    public override void BlockCrush(bool force)
    {
        if (destroying)
            return;

        if (eventCountBorn == SessionAssistant.main.eventCount && !force)
            return;
        // Updating the stored count limits the block to one unforced crush per event.
        eventCountBorn = SessionAssistant.main.eventCount;

        // Starting from level 2, two hits show sprites[1] and then sprites[0]; the third hit takes
        // the level to -1 and removes the block.
        -- level;

        if (level < 0)
        {
            slot.SetScore(50);
            // The slot's block is cleared before SlotGravity.Reshading runs, so the slot is
            // already empty at that point.
            slot.block = null;
            SlotGravity.Reshading();

            if(!SessionAssistant.main.m_targetIsReached)
            {
                SessionAssistant.main.movesCount += addpoint;
                SessionAssistant.main.timeLeft += 5.0f;
            }

            StartCoroutine(DestroyingRoutine());
        }
        else{
            anim.Play("BlockCrush");
            AudioAssistant.Shot("BlockHit");
            sr.sprite = sprites[level];
        }
    }

    public override bool CanBeCrushedByNearSlot()
    {
        return true;
    }

    public override bool CanItContainChip()
    {
        return false;
    }

    public override int GetLevels()
    {
        return 3;
    }

    IEnumerator ChildSpawner()
    {
        int count = 0;
        while (count < addpoint)
        {
            var obj = Instantiate(m_child, transform.position, Quaternion.identity);
            var child = obj.GetComponent<CherryChild>();
            child.DeleateAnimation();
            count++;
            yield return new WaitForSeconds(0.05f);
        }
    }

    IEnumerator DestroyingRoutine()
    {
        // Set first so any BlockCrush call during the animation returns at once.
        destroying = true;

        GameObject o = ContentAssistant.main.GetItem(crush_effect);
        o.transform.position = transform.position;

        anim.Play("BlockDestroy");
        AudioAssistant.Shot("BlockCrush");

        while (anim.isPlaying)
            yield return 0;

        // Waits for every child to spawn before Destroy, because a coroutine running on this
        // object stops when its GameObject is destroyed.
        yield return StartCoroutine(ChildSpawner());

        Destroy(gameObject);
    }
}
