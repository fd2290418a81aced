// Stand-in for the SensorToolkit asset: a 2D range sensor that, on each pulse, finds the colliders
// within its range on the layers that its mask names.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SensorToolkit
{
    public class Sensor : MonoBehaviour
    {
        protected List<GameObject> detected = new List<GameObject>();

        public List<GameObject> GetDetected()
        {
            return detected;
        }
        // Null when nothing was detected.
        public GameObject GetNearest()
        {
            return detected.OrderBy(g => Vector2.Distance(g.transform.position, transform.position)).FirstOrDefault();
        }
    }

    public class RangeSensor2D : Sensor
    {
        public float SensorRange = 10;
        public int layers;

        public void Pulse()
        {
            detected = Object.FindObjectsOfType<Collider2D>()
                .Where(c => (layers & 1 << c.gameObject.layer) != 0 && c.gameObject != gameObject)
                .Where(c => Vector2.Distance(c.transform.position, transform.position) <= SensorRange)
                .Select(c => c.gameObject).Distinct().ToList();
        }
    }
}
