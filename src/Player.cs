/*
 * Holds the player's health, starting from the serialized value. On damage it lowers health,
 * flashes a hit panel for 0.3 s and updates the health slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour, IDamageable

{

    [SerializeField] private float _health;
    [SerializeField] private GameObject _hitPanel;
    [SerializeField] private Slider _barHealth;

    public float Health { get; set; }

    private void Start() {

        Health = _health;
        _barHealth.maxValue = Health;
        _barHealth.value = Health;

    }

    private void Update() {



    }

    public void Damage(float damage) {

        // A hit that would bring health to 0 or below sets it to exactly 0 and shows no hit flash.
        if (Health - damage > 0) {

            Health -= damage;
            _health = Health;

            _hitPanel.SetActive(true);

            Invoke("HideHitPanel", 0.3f);

        } else {

            Health = 0f;
            _health = 0f;

        }

        _barHealth.value = Health;

    }

    private void HideHitPanel() {

        _hitPanel.SetActive(false);

    }

}
