/*
 * Callback signature for a failure, carrying its message as a string.
 */
using System;

namespace Adman
{
	public delegate void OnErrorDelegate (String msg);
	
}
