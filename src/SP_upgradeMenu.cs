using UnityEngine;

public class SP_upgradeMenu : MonoBehaviour
{
}
