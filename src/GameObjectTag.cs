/*
 * Turns a tag into a bullet tag by skipping its first seven characters and parsing the rest as an
 * integer; the tower id is that number divided by 100, the level its remainder modulo 5.
 */
using ResourceVariable;

using UnityEngine;

public class GameObjectTag
{
    public static BulletTag BulletTagProcess(string tag)
    {
        int length = 7;

        string towerIdWithLevel = tag.Substring(length);
        int towerCode = int.Parse(towerIdWithLevel);
        int towerId = towerCode / 100;
        int towerLevel = towerCode % 5;

        return new BulletTag(towerId, towerLevel);
    }


}
