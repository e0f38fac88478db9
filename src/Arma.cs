/*
 * Casts a ray on each Fire1 press and deals damage to a hit object tagged Enemy through its Zombie
 * component.
 */
using UnityEngine;

public class Arma : MonoBehaviour
{
    [SerializeField] private float _damagePower;
    [SerializeField] private GameObject _playerCam;
    private RaycastHit _hit;

    private void Update()
    {
        
        if (Input.GetButtonDown("Fire1")) {

            Shoot();

        }

    }

    private void Shoot() {

        // The ray starts at the camera but follows this object's forward, reaching 100 units.
        if (Physics.Raycast(_playerCam.transform.position, transform.forward, out _hit, 100f)) {

            Debug.Log(_hit.transform.name);

            if (_hit.transform.tag == "Enemy") {

                _hit.transform.GetComponent<Zombie>().Damage(_damagePower);

            }

        }

    }

}
