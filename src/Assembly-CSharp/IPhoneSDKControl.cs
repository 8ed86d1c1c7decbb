/*
 * Uses CommonControl's native-SDK login and payment handling unchanged.
 */
using UnityEngine;
using ProtocolBuffer;
using System.Xml.Serialization;

public class IPhoneSDKControl : CommonControl
{
    public IPhoneSDKControl()
    {
    }
}
