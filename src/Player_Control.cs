/*
 * Runs one player or AI leader and its swarm of follower units. Start gives the leader a tinted
 * material of its own and spawns ten followers that share it. Each frame, loop_move places up to
 * 100 followers on rings around the leader, resuming where it stopped. A full pass sets power and
 * power_radie, which the AI sensor and follower fights read. add_Smi and cre_Smi are called from
 * follower collisions to take over or spawn units. FixedUpdate turns the leader off when it loses
 * all followers, when it is the only leader left, or when time runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SensorToolkit;
public class Player_Control : MonoBehaviour
{
    /// <summary>
    /// Doubles as the physics layer of the leader and its followers, and sets the hue shift of
    /// their material.
    /// </summary>
    public int team;
    public SpriteRenderer model;
    public SpriteRenderer king;
    public string player_name;
    public Text txt_name;
    public Text txt_score;
    public float mspeed;
    public GameObject smi_chil;
    /// <summary>
    /// Holds the first spawned follower, which cre_Smi clones for every later one.
    /// </summary>
    GameObject sm;
    public bool ai;
    public int power;
    public int power_radie;
    public Material mat_color;
    public RangeSensor2D sensor;
    public Vector2 pos_ai_move;
    public Vector2 Random_pos_ai;
    public List<Smi_Control> smi_chi = new List<Smi_Control>();
    /// <summary>
    /// Index of the ring that loop_move is filling; ring n has 10*n slots.
    /// </summary>
    int radie = 1;
    Vector3 move_joy = Vector2.zero;
    public bool mobile;
    void Start()
    {
        gameObject.layer = team;
        // A material copy for each leader keeps one team's hue from changing the others'; all of
        // its followers share this copy.
        Material newMaterial = new Material(mat_color);
        GetComponentInChildren<SpriteRenderer>().material = newMaterial;
        // The hue shift is team/10, so team 3 gives 0.3.
        GetComponentInChildren<SpriteRenderer>().material.SetVector("_HSLAAdjust", new Vector4(team / 10.0f, 0,0,0));
        if (!ai)
        {
            FollowTarget.In.target = transform;
            player_name = PlayerPrefs.GetString("name");
            txt_name.text = player_name;

            if (Application.isMobilePlatform)
            {
                mobile = true;
            }
            else
            {
                mobile = false;
                UltimateJoystick.DisableJoystick("move");
            }
        }
        else
        {
            sensor = GetComponent<RangeSensor2D>();
            StartCoroutine(loop_ai());
            set_name();
        }

        smi_chil = new GameObject();
        smi_chil.name = "smi_" + team;
        // The first pass loads the follower from Resources, and the nine passes after it clone
        // that instance through cre_Smi, giving ten followers.
        for (int i = 0; i < 10; i++)
        {
            if (sm == null)
            {
                sm = Instantiate(Resources.Load("Smi"), transform.position + new Vector3(0.1f * i, 0, 0), Quaternion.identity) as GameObject;
                sm.transform.SetParent(smi_chil.transform, false);

                sm.GetComponent<Smi_Control>().player_con = this;
                sm.GetComponent<Smi_Control>().pos_move = transform.position;
                sm.layer = gameObject.layer;
                sm.name = "Smi";
                sm.GetComponentInChildren<SpriteRenderer>().sprite = Scr_GameData.In.Spr_Smi[Random.RandomRange(0, Scr_GameData.In.Spr_Smi.Length)];
                sm.GetComponentInChildren<SpriteRenderer>().material = GetComponentInChildren<SpriteRenderer>().material;
                smi_chi.Add(sm.GetComponent<Smi_Control>());
            }
            else
            {
                cre_Smi(transform.position);
            }
        }
    }
    /// <summary>
    /// Picks a random name and retries while another leader has it, at most 100 times; after that
    /// the last pick stays even if it clashes.
    /// </summary>
    void set_name()
    {
        player_name = Scr_GameData.In.List_Names[Random.RandomRange(0, Scr_GameData.In.List_Names.Length)];
        Player_Control[] p_all = FindObjectsOfType<Player_Control>();
        for (int k = 0; k < 100; k++)
        {
            bool clash = false;
            for (int i = 0; i < p_all.Length; i++)
            {
                if (p_all[i] != this)
                    if (player_name == p_all[i].player_name)
                    {
                        player_name = Scr_GameData.In.List_Names[Random.RandomRange(0, Scr_GameData.In.List_Names.Length)];
                        clash = true;
                        break;
                    }
            }
            if (!clash)
            {
                break;
            }
        }
        txt_name.text = player_name;
    }
    /// <summary>
    /// Re-targets the AI. It pulses at 10 + power_radie, and only if that finds nothing at 100.
    /// RandomRange(0,10) &lt; 7 is true for 7 of 10 values, so it chases the nearest target 70% of
    /// the time and rechecks after 1 s. Otherwise it wanders to a point within 20 units and waits 8
    /// s.
    /// </summary>
    IEnumerator loop_ai()
    {
        while (true)
        {
            sensor.SensorRange = 10 + power_radie;
            sensor.Pulse();
            if (sensor.GetDetected().Count == 0)
            {
                sensor.SensorRange = 100;
                sensor.Pulse();
            }
            if (sensor.GetNearest() != null && Random.RandomRange(0, 10) < 7)
            {
                pos_ai_move = sensor.GetNearest().transform.position;
                yield return new WaitForSeconds(1);
            }
            else
            {
                pos_ai_move = new Vector3(transform.position.x, transform.position.y) + (Vector3)Random.insideUnitCircle * 20;
                yield return new WaitForSeconds(8);
            }

        }
    }
    /// <summary>
    /// Clones the template follower at pos_ and gives it to this leader with the shared material
    /// and a random sprite.
    /// </summary>
    public void cre_Smi(Vector3 pos_)
    {
        GameObject sm_ = Instantiate(sm, pos_, Quaternion.identity);
        sm_.transform.SetParent(smi_chil.transform, false);

        sm_.GetComponent<Smi_Control>().player_con = this;
        sm_.GetComponent<Smi_Control>().pos_move = pos_;
        sm_.layer = gameObject.layer;
        sm_.name = "Smi";
        sm_.GetComponentInChildren<SpriteRenderer>().material = GetComponentInChildren<SpriteRenderer>().material;
        sm_.GetComponentInChildren<SpriteRenderer>().sprite = Scr_GameData.In.Spr_Smi[Random.RandomRange(0, Scr_GameData.In.Spr_Smi.Length)];
        smi_chi.Add(sm_.GetComponent<Smi_Control>());

    }
    public void add_Smi(Smi_Control you)
    {
        smi_chi.Add(you);
        // Must run before player_con is reassigned, because it uses the old owner's list.
        you.player_con.smi_chi.Remove(you);
        you.player_con = this;
        you.transform.SetParent(smi_chil.transform, false);
        you.gameObject.layer = gameObject.layer;
        you.GetComponentInChildren<SpriteRenderer>().material = GetComponentInChildren<SpriteRenderer>().material;
    }
    /// <summary>
    /// Keep the ring-layout progress across frames so a large swarm is laid out over several calls.
    /// </summary>
    int num;
    int loop_smi;
    float angle = 0;
    /// <summary>
    /// Places followers on rings of radius 0.7*radie and faces each toward its slot. Ring 1 holds
    /// 10 slots 36° apart at 0.7. When num reaches 10, radie becomes 2: 20 slots 18° apart at 1.4.
    /// When the index passes the end of the list, the pass is complete and layout restarts at index
    /// 0 within the same call, so small swarms are laid out more than once per call.
    /// </summary>
    void loop_move()
    {
        for (int i = 0; i < 100; i++)
        {
            if (smi_chi.Count > 0 && loop_smi < smi_chi.Count)
            {
                if (smi_chi[loop_smi] == null)
                {
                    // Drops a destroyed follower and ends this call; the same index now holds the
                    // next entry.
                    smi_chi.RemoveAt(loop_smi);
                    break;
                }
                if (num % (radie * 10) == 0 && num != 0)
                {
                    num = 0;
                    angle = 0;
                    radie++;
                }
                float x = Mathf.Sin(Mathf.Deg2Rad * angle) * (radie * 0.7f);
                float y = Mathf.Cos(Mathf.Deg2Rad * angle) * (radie * 0.7f);
                smi_chi[loop_smi].pos_move = transform.position + new Vector3(x, y, 0);

                if (smi_chi[loop_smi].pos_move.x > smi_chi[loop_smi].tran.position.x)
                {
                    smi_chi[loop_smi].spr_smi.flipX = true;
                }
                else
                {
                    smi_chi[loop_smi].spr_smi.flipX = false;
                }

                angle += 360.0f / (10 * radie);
                num++;
                loop_smi++;
            }
            else
            {
                // Power is the number of followers placed in the finished pass, and power_radie is
                // the outermost ring reached.
                txt_score.text = loop_smi + "";
                power = loop_smi;
                power_radie = radie;
                loop_smi = 0;
                angle = 0;
                radie = 1;
                num = 0;
            }
        }
    }
    void Update()
    {
        if (!Map_Control.In.start_game)
        {
            return;
        }
        loop_move();
        if (ai)
        {
            move_AI();
        }else
        {
            move();
        }
        // Keeps the leader inside ±Map_Size on each axis.
        transform.position = new Vector2(Mathf.Clamp(transform.position.x, -Map_Control.In.Map_Size.x, Map_Control.In.Map_Size.x),
                                         Mathf.Clamp(transform.position.y, -Map_Control.In.Map_Size.y, Map_Control.In.Map_Size.y));
    }
    void move_AI()
    {
        // The leader jitters within radius 2 of the AI target and picks a new offset each time it
        // arrives.
        if (Vector2.Distance(transform.position, pos_ai_move + Random_pos_ai) < 0.1f)
        {
            Random_pos_ai = Random.insideUnitCircle*2;
        }

        transform.position = Vector2.MoveTowards(transform.position, pos_ai_move + Random_pos_ai, mspeed * Time.deltaTime);

        if (transform.position.x > pos_ai_move.x + Random_pos_ai.x)
        {
            model.flipX = false;
            king.flipX = false;
        }
        else
        {
            model.flipX = true;
            king.flipX = true;
        }
    }
    private void FixedUpdate()
    {
        // FindGameObjectsWithTag returns only active objects, so this count falls as leaders
        // switch themselves off.
        int count_p = GameObject.FindGameObjectsWithTag("Player").Length;

        if (smi_chi.Count == 0 || count_p == 1 || Map_Control.In.time_game <= 0)
        {
            if (!ai)
            {
                // Only the human leader saves its score and shows the end panel.
                PlayerPrefs.SetInt("score_online", power);
                UI_Game.In.panel_end.active = true;
            }       
            gameObject.SetActive(false);
        }
    }
    void move()
    {
        if (mobile)
        {
            move_joy = Vector2.zero;
            if (UltimateJoystick.GetJoystickState("move"))
            {
                move_joy.x = UltimateJoystick.GetHorizontalAxis("move");
                move_joy.y = UltimateJoystick.GetVerticalAxis("move");
            }
            transform.position = Vector2.MoveTowards(transform.position, transform.position+ move_joy, mspeed * Time.deltaTime);
            // After the move this compares against the joystick x, so a negative x gives flipX
            // false.
            if (transform.position.x > transform.position.x + move_joy.x)
            {
                model.flipX = false;
                king.flipX = false;
            }           
            else
            {
                model.flipX = true;
                king.flipX = true;
            }            
        
    }
    else
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // The 0.2 dead zone stops the leader from jittering under the cursor.
        if (Vector2.Distance(transform.position, ray.origin) > 0.2f)
        {
            transform.position = Vector2.MoveTowards(transform.position, ray.origin, mspeed * Time.deltaTime);
        }

        if (transform.position.x > ray.origin.x)
        {
            model.flipX = false;
            king.flipX = false;
        }
        else
        {
            model.flipX = true;
            king.flipX = true;
        }
    }
        
    }
}
