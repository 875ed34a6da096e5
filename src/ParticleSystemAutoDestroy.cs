using UnityEngine;

public class ParticleSystemAutoDestroy : MonoBehaviour {

    private ParticleSystem ps;
    // Use this for initialization
    public void Start()
    {
        ps = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    public void Update()
    {
        // Destroy itself when not alive anymore
        if (ps &&  !ps.IsAlive()) {
            // Objects without a ParticleSystem are never destroyed, because ps stays null.
            Destroy(gameObject);
        }

    }
}
