/*
 * Moves a follower unit toward the pos_move slot its leader sets, lets it wear down and take
 * towns, and decides captures when two followers touch. Start gives it a random speed and a pop
 * upward under gravity. Steering begins 0.8 s later, when gravity_off sets gravity to zero.
 */
using UnityEngine;

public class Smi_Control : MonoBehaviour
{
    public int power;
    public SensorToolkit.Sensor sensor;
    Rigidbody2D rb2D;
    public SpriteRenderer spr_smi;
    public Vector3 pos_move;
    public float mspeed;
    public Transform tran;
    public Player_Control player_con;
    void Start()
    {
        rb2D = GetComponent<Rigidbody2D>();
        spr_smi = GetComponentInChildren<SpriteRenderer>();
        mspeed = Random.Range(0.5f, 2.9f);
        tran = transform;
        Invoke("gravity_off", 0.8f);
        rb2D.AddRelativeForce(new Vector2(Random.Range(-100, 100), 200));
        transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }

    void gravity_off()
    {
        rb2D.gravityScale = 0;
    }
    void FixedUpdate()
    {
        if (transform.localScale.x > 1)
        {
            // Eases the scale toward 1, but only while it is above 1.
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, 10 * Time.deltaTime);
        }
        if (rb2D.gravityScale > 0)
        {
            return;
        }
        Vector2 direction = pos_move - tran.position;
        // Each axis is clamped to [-1,1], so a unit slows within one unit of its slot: direction
        // (3, 0.5) moves by (1, 0.5)*mspeed*dt.
        rb2D.MovePosition(rb2D.position + new Vector2(Mathf.Clamp(direction.x, -1, 1), Mathf.Clamp(direction.y, -1, 1)) * mspeed * Time.fixedDeltaTime);
    }
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.transform.tag == "Town")
        {
            Town town_get = collision.transform.GetComponent<Town>();
            // While HP is above 20% of max, every touching follower drains fixedDeltaTime of HP
            // per contact step.
            if (town_get.Town_HP > town_get.Town_HP_Max * 0.2f)
            {
                town_get.Town_HP -= Time.fixedDeltaTime;
                return;
            }
            while (town_get.Town_Value_Smi > 0)
            {
                // For AI owners, 4 of 10 rolls spawn two units for one town unit.
                if (player_con.ai && Random.RandomRange(0, 10) < 4)
                {
                    player_con.cre_Smi(collision.transform.position);//รายใหม่
                    player_con.cre_Smi(collision.transform.position);//รายใหม่
                }
                else
                    player_con.cre_Smi(collision.transform.position);//รายใหม่

                town_get.Town_Value_Smi--;
            }
            Destroy(town_get.gameObject);
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "Smi")
        {
            Smi_Control other_smi = collision.transform.GetComponent<Smi_Control>();
            // A follower more than power_radie + 5 from its own leader fights at -500. With power
            // 30, power_radie 3 and a distance of 9, that is 9 > 8, so 30 - 500 = -470.
            int my_power = player_con.power + (Vector2.Distance(tran.position, player_con.transform.position) > player_con.power_radie + 5 ? -500 : 0);
            int other_power = other_smi.player_con.power + (Vector2.Distance(tran.position, other_smi.player_con.transform.position) > other_smi.player_con.power_radie + 5 ? -500 : 0);
            // Both followers run this on contact. Only a strictly higher side captures, so a tie
            // changes nothing.
            if (my_power > other_power)
            {
                player_con.add_Smi(other_smi);
            }
        }

    }
}
