/*
 * Contract for running a long task and receiving its progress reports.
 */
namespace TelerikXamarinApp1.Portable.Utils
{
	public interface LongTaskMethod
	{
		void reportProgress(LongTaskProgress p);
		
		void runTask(LongTask task);

	}

}
