/*
 * Refreshes a leaderboard every second after a 3 s delay. It reads name and power from each active
 * "Player" object and sorts them by power, highest first. The top entries fill the text slots as
 * "score:name", and any slots left over are cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
public class Table : MonoBehaviour
{
    public struct Table_score
    {
        public string info_player;
        public int score;
    }
    public Text[] info_player_text;
    public int top;
    void Start()
    {
        InvokeRepeating("Loop_Table", 3, 1);
    }
    void Loop_Table()
    {
        List<Table_score> list_current = new List<Table_score>();
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject p in players)
        {
            list_current.Add(new Table_score() { info_player = p.transform.GetComponent<Player_Control>().player_name, score = p.transform.GetComponent<Player_Control>().power });
        }

        var list_sorted = from entry in list_current orderby entry.score descending select entry;
        int count = 0;
        while (count < list_sorted.Count())
        {
            // Stops after top rows even when more players exist.
            if (count == top)
            {
                break;
            }

            info_player_text[count].text = list_sorted.ElementAt(count).score + "";
            info_player_text[count].text += ":" + list_sorted.ElementAt(count).info_player;
            count++;
        }
        for (int i = count; i < info_player_text.Length; i++)
        {
            info_player_text[i].text = "";
        }
    }
}
