/*
 * Mouse look. Horizontal motion turns the player body, and vertical motion pitches this object,
 * clamped to ±90 degrees.
 */
using UnityEngine;

public class MouseLookPlayer : MonoBehaviour
{
    [SerializeField] private float _sensibility;
    [SerializeField] private Transform _playerBody;
    private float _mouseX;
    private float _mouseY;
    private float _xRotation;

    private void Start()
    {
        
        Cursor.lockState = CursorLockMode.Locked;

    }

    private void Update()
    {

        _mouseX = Input.GetAxis("Mouse X") * _sensibility * Time.deltaTime;
        _mouseY = Input.GetAxis("Mouse Y") * _sensibility * Time.deltaTime;

        // Subtracting gives an upward mouse move a negative pitch, which tilts the view up.
        _xRotation -= _mouseY;
        _xRotation = Mathf.Clamp(_xRotation, -90f, 90f);
        _playerBody.Rotate(Vector3.up * _mouseX);
        transform.localRotation = Quaternion.Euler(_xRotation, 0, 0);

    }

}
