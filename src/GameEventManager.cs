/*
 * Keeps a first-in, first-out queue of upgrade tips. Producers call AddGameEvent, and Game.Update
 * calls GetGameEvent until it gets null, which is returned instead of an exception when the queue
 * is empty. InitInfo empties the queue.
 */
using System.Collections.Generic;
using BigInteger2;

/// <summary>
/// 游戏事件队列, Game 每帧取出并显示
/// </summary>
public class GameEventManager : IGameManager
{
    private Queue<GameUpgradeTips> eventList = new Queue<GameUpgradeTips>();

    public void InitInfo()
    {
        RemoveAllEvent();
    }

    public void RemoveAllEvent()
    {
        eventList.Clear();
    }

    public void AddGameEvent(GameUpgradeTips gameEvent)
    {
        eventList.Enqueue(gameEvent);
    }

    public GameUpgradeTips GetGameEvent()
    {
        if (eventList.Count == 0)
        {
            return null;
        }
        return eventList.Dequeue();
    }
}

//升级提示: 达到的等级和增加的金钱
public class GameUpgradeTips
{
    public PersonalLvl level;
    public BigInteger addMoney;

    public GameUpgradeTips(PersonalLvl level, BigInteger addMoney)
    {
        this.level = level;
        this.addMoney = addMoney;
    }
}
