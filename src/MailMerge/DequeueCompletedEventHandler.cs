/*
 * Declares a parameterless void delegate type for dequeue-completed notifications.
 */
namespace Branevik.Util
{
	public delegate void DequeueCompletedEventHandler();
}
