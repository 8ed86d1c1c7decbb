/*
 * Connection states. With no explicit values, they count up from NSConnecting at zero to NSNone at
 * five.
 */
using UnityEngine;

public enum NetState
{
	NSConnecting,
	NSConnected,
	NSNetError,
	NSNetClose,
	NSNetInvalid,
	NSNone,
};
