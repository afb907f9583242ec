/*
 * Makes a light flicker and wander around a point one unit above its parent using Perlin noise,
 * until Extinguish switches it off.
 */
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class FireLight : MonoBehaviour
    {
        private float m_Rnd;
        private bool m_Burning = true;
        private Light m_Light;

        // Use this for initialization
        private void Start()
        {
            // A random offset for each instance, so several fires don't flicker in step.
            m_Rnd = Random.value*100;
            m_Light = GetComponent<Light>();
        }


        // Update is called once per frame
        private void Update()
        {
            if (m_Burning)
            {
                // PerlinNoise returns values of about 0 to 1, so intensity ranges over about 0 to
                // 2 and each position offset over about -0.5 to 0.5 around the raised point.
                m_Light.intensity = 2*Mathf.PerlinNoise(m_Rnd + Time.time, m_Rnd + 1 + Time.time*1);
                float xTurb = Mathf.PerlinNoise(m_Rnd + Time.time*2, m_Rnd + 1 + Time.time*2) - 0.5f;
                float yTurb = Mathf.PerlinNoise(m_Rnd + 2 + Time.time*2, m_Rnd + 3 + Time.time*2) - 0.5f;
                float zTurb = Mathf.PerlinNoise(m_Rnd + 4 + Time.time*2, m_Rnd + 5 + Time.time*2) - 0.5f;
                transform.localPosition = Vector3.up + new Vector3(xTurb, yTurb, zTurb) * 1f;//，改变火焰的位置
            }
        }


        public void Extinguish()
        {
            // Once stopped, Update leaves the light at its last position, and nothing here
            // restarts burning.
            m_Burning = false;
            m_Light.enabled = false;
        }
    }
}
