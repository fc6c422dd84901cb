/*
 * Holds inspector-assigned Text and Image references for one button's id, lock, state and name
 * display.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlanetButton : MonoBehaviour
{

    public Text idTxt;
    public Image locked;
    public Text stateTxt, nameTxt;
}
