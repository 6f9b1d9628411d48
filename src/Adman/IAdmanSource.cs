/*
 * Contract for an ad source: Request starts a fetch, and OnSuccess or OnFail reports the result.
 */
using System;

namespace Adman
{
	public interface IAdmanSource
	{
		void Request (AdmanId id, UserId userId, String preview);
		event OnErrorDelegate OnFail;
		event OnSuccessDelegate OnSuccess;
	}
	
}
