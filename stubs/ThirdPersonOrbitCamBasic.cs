// Stand-in for the asset-store orbit camera script: only the two aiming speeds the game sets.
using UnityEngine;

public class ThirdPersonOrbitCamBasic : MonoBehaviour
{
    public float horizontalAimingSpeed;
    public float verticalAimingSpeed;
}
