// Stands in for NGUI's UIScrollBar: a type the scripts hold a field of.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
}
