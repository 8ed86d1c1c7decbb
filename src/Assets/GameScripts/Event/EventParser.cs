using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Event parser class. Handle events dispatched from server message.
/// </summary>
public abstract class EventParser : MonoBehaviour
{
    /// <summary>
    /// The main message id needed to be parsed.
    /// </summary>
    public abstract CMD_GAME MainMessage { get; }


    /// <summary>
    /// The sub messages needed to be parsed.
    /// </summary>
    public abstract List<CMD_GAME> listSubMessages { get; }
}
