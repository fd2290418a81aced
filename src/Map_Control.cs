/*
 * Runs the match setup: it reads the map bounds from its BoxCollider2D and spawns players at
 * random free points. From one second after start, it ticks once per second through a start
 * countdown and a match clock. start_game becomes true when the countdown reaches zero. The first
 * spawned player is human-controlled, and each later one is AI, with team numbers counting up from
 * 10.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Map_Control : MonoBehaviour {

    public static Map_Control instance;
    public static Map_Control In
    {
        get
        {
            return instance;
        }
    }

    public int time_game;
    public Text txt_time_game;

    public int time_start;
    public Text txt_start;
    public bool start_game;

    void Awake()
    {

        instance = this;
        
    }
    void Start()
    {
        txt_start.gameObject.active = true;
        collSizeMap = GetComponent<BoxCollider2D>();
        // Half the collider size is stored so spawn points range from -x to x around the world
        // origin.
        Map_Size = new Vector2(collSizeMap.bounds.size.x / 2, collSizeMap.bounds.size.y / 2);
        StartCoroutine(CrePlayer());
        InvokeRepeating("time_s", 1, 1);
    }
    void time_s(){
        // The value is shown before it is decremented, so a countdown of 3 displays 3, 2, 1 and is
        // then hidden.
        txt_start.text = time_start.ToString();
        if (time_start > 0)
        {
            time_start -= 1;
            if (time_start == 0)
            {
                txt_start.gameObject.active = false;
                
                start_game = true;
            }
        }

        // The match clock also runs during the start countdown, and stops at zero.
        if (time_game > 0)
        {
            time_game -= 1;
        }
        // Seconds are not zero-padded, so 125 seconds displays as 2:5.
        txt_time_game.text = (time_game / 60) + ":" + (time_game % 60);
    }
    private Collider2D collSizeMap;
    public Vector2 Map_Size;

    public int player_max;
    IEnumerator CrePlayer()
    {
        int color_team = 10;
        yield return new WaitForSeconds(1);
        do
        {
            // The loop has no yield, so all players are spawned within a single frame.
            Vector3 posSpawn = new Vector3(Random.RandomRange(-Map_Size.x, Map_Size.x), Random.RandomRange(-Map_Size.y, Map_Size.y), 0);
            // The point is used only if a one-unit ray cast to the right hits no collider;
            // otherwise a new random point is tried.
            if (Physics2D.Raycast(posSpawn, Vector2.right, 1).collider == null)
            {
                GameObject Obj = Instantiate(Resources.Load("Player"), posSpawn, Quaternion.identity) as GameObject;
                // Exactly one Player-tagged object means this is the first spawn, which becomes
                // the non-AI player.
                if (GameObject.FindGameObjectsWithTag("Player").Length == 1)
                {
                    Obj.GetComponent<Player_Control>().ai = false;
                    Obj.GetComponent<Player_Control>().team = color_team;
                }
                else
                {
                    Obj.GetComponent<Player_Control>().ai = true;
                    Obj.GetComponent<Player_Control>().team = color_team;
                }
                color_team++;
            }
        } while (GameObject.FindGameObjectsWithTag("Player").Length <= player_max);
        yield return new WaitForSeconds(1);
    }
}
