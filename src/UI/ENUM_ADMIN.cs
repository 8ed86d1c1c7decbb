/*
 * ADMIN_NULL is 0 and the default, and ADMIN_ONE is 1.
 */
using UnityEngine;

public enum ENUM_ADMIN
{
    ADMIN_NULL      =0,
    ADMIN_ONE       =1,
}
