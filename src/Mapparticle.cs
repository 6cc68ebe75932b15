using UnityEngine;

public class Mapparticle : MonoBehaviour
{

    ParticleSystem m_particle;

    // Use this for initialization
    void Start()
    {
        // Caches the ParticleSystem on this object at Start.
        m_particle = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
