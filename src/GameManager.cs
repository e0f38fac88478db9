/*
 * Runs the game loop. Start locks the cursor, resets the time scale and launches a coroutine that
 * spawns enemies, while Update polls the Player's Health and opens the pause or death panel. Both
 * panels freeze time by setting the time scale to 0 and free the cursor, and the public methods
 * resume, quit or reload the Game scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    [SerializeField] private GameObject _pausePanel;
    [SerializeField] private GameObject _deathPanel;

    [SerializeField] private GameObject[] _enemys;
    [SerializeField] private Transform[] _waypointsEnemys;

    private float _healthPlayer;

    private void Start()
    {
        
        Cursor.lockState = CursorLockMode.Locked;
        // Time scale is global, so a scene reloaded by Restart would otherwise keep the 0 set by
        // pause or game over.
        Time.timeScale = 1.0f;

        StartCoroutine(SpawnEnemysRoutine());

    }

    private void Update()
    {

        // This is checked every frame, so GameOver runs again on each frame once Health is 0.
        _healthPlayer = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Health;


        if (Input.GetButton("Cancel")) {

            Pause();

        }

        if (_healthPlayer <= 0f) {

            GameOver();

        }

    }

    IEnumerator SpawnEnemysRoutine() {

        int _currentWave = 0;

        // Four waves of five enemies: a 5 s wait opens each wave and 10 s follow each spawn, so
        // spawns fall at 5, 15, …, 45 s, then from 60 s, and the last at 210 s of scaled time.
        while (_currentWave < 4) {

            yield return new WaitForSeconds(5);

            int _enemysWave = 0;

            while (_enemysWave < 5) {

                Debug.Log("Coroutine");

                int _waypointsSpawn = Random.Range(0, _waypointsEnemys.Length);
                int _enemySelected = Random.Range(0, _enemys.Length);

                Instantiate(_enemys[_enemySelected], _waypointsEnemys[_waypointsSpawn].position, Quaternion.identity);

                yield return new WaitForSeconds(10);

                _enemysWave++;

            }

            _currentWave++;

        }

    }

    void GameOver() {

        _deathPanel.SetActive(true);

        Time.timeScale = 0;
        Cursor.lockState = CursorLockMode.None;

    }

    private void Pause() {

        _pausePanel.SetActive(true);

        Time.timeScale = 0;
        Cursor.lockState = CursorLockMode.None;

    }

    public void ReanudarButton() {

        _pausePanel.SetActive(false);

        Time.timeScale = 1;
        Cursor.lockState = CursorLockMode.Locked;

    }

    public void ExitGame() {

        Application.Quit();

    }

    public void Restart() {

        SceneManager.LoadScene("Game");

    }

}
