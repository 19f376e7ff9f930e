/*
 * The tutorial's pointer; SystemWin hands it the win panel it points into.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    public GameObject SystemWin;
}
