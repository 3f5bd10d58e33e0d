/*
 * Plain data for one level: its name, the score needed to unlock it, and its lock flag.
 */
using UnityEngine;

public class Level
{
    public string name;
    public int minRequiredScore;
    public bool isLock;

    public Level(string name,int minRequiredScore,bool isLock)
    {
        this.name = name;
        this.minRequiredScore = minRequiredScore;
        this.isLock = isLock;
    }
}    
