/*
 * Runs an ordered array of steps on one context, where each step decides whether to continue by
 * calling the next callback it is given.
 */
namespace DALTEDOR.Sender.Infra.Messaging
{
    public class DeviceMessagePipeline
    {
        public DeviceMessagePipeline(params IDeviceMessagePipelineStep[] steps)
        {
            Steps = steps;
        }

        public IDeviceMessagePipelineStep[] Steps { get; }

        public void Process(IDeviceMessageContext context)
        {
            void ProcessNext(IDeviceMessageContext ctx)
            {
                void ProcessStep(int index)
                {
                    // Past the last step the chain ends; with no steps, Process returns at once.
                    if (index == Steps.Length)
                    {
                        return;
                    }

                    Steps[index].Process(ctx, () => ProcessStep(index + 1));
                };
                ProcessStep(0);
            }

            ProcessNext(context);
        }
    }
}
