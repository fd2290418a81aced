/*
 * Gives global access to sprites, sounds and names through In, which loads the "GameSetting" asset
 * from Resources on first use and caches it statically.
 */
using UnityEngine;


public class Scr_GameData : ScriptableObject
{
    public static Scr_GameData instance;
    [SerializeField]
    public Sprite[] Spr_Smi;
    [SerializeField]
    public GameObject[] Sound_Game;
    [SerializeField]
    public string[] List_Names;
    public static Scr_GameData In
    {
        get
        {
            if (instance == null)
            {
                instance = Resources.Load("GameSetting") as Scr_GameData;
            }
            return instance;
        }
    }
}
