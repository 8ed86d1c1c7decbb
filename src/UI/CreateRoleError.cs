/*
 * A zero-initialized value reads as CreateLost, and CreateSameName is 2.
 */
using UnityEngine;

public enum CreateRoleError
{
    CreateLost = 0,
    CreateFinish = 1,
    CreateSameName = 2,
}
