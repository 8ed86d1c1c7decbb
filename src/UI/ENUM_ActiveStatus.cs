using UnityEngine;

enum ENUM_ActiveStatus 
{
	ACTIVE_UNCOMPLETE = 0,
	ACTIVE_COMPLETED = 1,
	ACTIVE_RECEVED = 2,
}
