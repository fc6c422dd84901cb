/*
 * Holds one inspector-assigned Button reference for other scripts to use.
 */
using UnityEngine;
using UnityEngine.UI;
public class GroupButton : MonoBehaviour
{
    public Button btn1;
}
