using UnityEngine;

public class WanderingBotController : MonoBehaviour
{
}
