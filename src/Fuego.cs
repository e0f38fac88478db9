using UnityEngine;

public class Fuego : MonoBehaviour
{
    /// <summary>
    /// Damage applied per particle hit, so total damage scales with particles touching.
    /// </summary>
    [SerializeField] private float _damagePower = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnParticleCollision(GameObject other)
    {
        if (other.name == "Player")
        {
            other.GetComponent<Player>().Damage(_damagePower);
        }
        else if (other.name == "GirlScoutZombie(Clone)")
        {
            other.GetComponent<Zombie>().Damage(_damagePower);
        }
        // Logs every particle hit, including objects that take no damage.
        Debug.Log("Se esta quemando: " + other.name);
    }
}
