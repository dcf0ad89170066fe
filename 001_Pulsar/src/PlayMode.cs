/*
 * Lists the two play modes; loopBuilder enables stick-driven cursor movement.
 */
namespace Pulsar
{
    public enum PlayMode
    {
        feedback,
        loopBuilder,
    }
}
