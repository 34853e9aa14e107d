/*
 * Carries a gold amount, set once through the constructor.
 */
using UnityEngine;

public class ScoreInfo 
{
    public int Gold;

    public ScoreInfo(int _score)
    {
        Gold = _score;
    }
}
