using UnityEngine;
// This class will read input from our PC and tell
// other scripts what to do
// This script should be on the PLAYER object
public class InputManager : MonoBehaviour
{
    private PlayerController playerController;
    private WeaponController weaponController;
    
    // Start is called before the first frame update
    void Start()
    {
        playerController = GetComponent<PlayerController>();
        weaponController = GetComponentInChildren<WeaponController>();
    }

    // Update is called once per frame
    void Update()
    {
        // The movement vector is pushed each frame and applied in PlayerController.FixedUpdate.
        playerController.SetMovementVector(CalculateMovementVector());
        weaponController.SetRotate(GetMousePosition());
        
        // Calculate if we need to flip the direction we are facing
        
        playerController.DecideDirection(GetMousePosition());
        
        // Weapon Changing controls
        if (Input.GetKeyDown(KeyCode.Alpha1))
                    weaponController.SetWeaponPistol();
        else if (Input.GetKeyDown(KeyCode.Alpha2))
                    weaponController.SetWeaponAssaultRifle();
        else if (Input.GetKeyDown(KeyCode.Alpha3))
                    weaponController.SetWeaponShotgun();

        
        // Logic to shoot if we are pressing the left mouse button
        if (Input.GetMouseButton(0))
            weaponController.Fire();
    }

    // CalculateMovementVector returns a normalized vector with the movement mapped to WASD (Which we can use later on to determine where to move the player)
    Vector2 CalculateMovementVector()
    {
        // GetAxisRaw gives -1, 0 or 1, and normalizing stops diagonals from being faster, e.g.
        // (1,1) becomes about (0.71,0.71).
        return new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical")).normalized;
    }

    // GetMousePosition, converts the screen position of the mouse to world coordinates, which we then use to align our point and shoot
    Vector3 GetMousePosition()
    {
        // With z 0 and an orthographic camera this gives the world x and y under the cursor.
        return Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
    }

}
