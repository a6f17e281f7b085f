/*
 * Two value types describe purchasable cars and ShaTanCell items, each with a name, a description
 * and a price stored in millions. Price() returns the full amount; for example, a stored 5 gives
 * 5,000,000.
 */
using UnityEngine;
using UnityEngine.UI;
using BigInteger2;

public struct CarCell
{
    public string name;
    private long price;
    public string des;

    public CarCell(string _name, long _price, string _des)
    {
        name = _name;
        price = _price;
        des = _des;
    }

    public long Price()
    {
        return price * 1000000;
    }
}


public struct ShaTanCell
{
    public string name;
    private long price;
    public string des;

    public ShaTanCell(string _name, long _price, string _des)
    {
        name = _name;
        price = _price;
        des = _des;
    }

    public long Price()
    {
        return price * 1000000;
    }
}
