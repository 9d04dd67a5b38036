/*
 * Drives the send pipeline on a one-second, non-repeating timer. Each tick stops the timer, moves
 * files one at a time through whichever stage can act, and starts the timer again. Stages are
 * tried from the last step back to the first: sending, compressing, final validation, object
 * validation, then rough validation. As a result, files nearest to being sent are handled first.
 * Nothing runs until HasFilesToProcess is replaced, since its default always answers false.
 */
using System.Threading.Tasks;
using System.Timers;
using System;
using DALTEDOR.Sender.Infra;

namespace DALTEDOR.Sender.Domain
{
	public class FileProcessingServiceSend
	{
        public FilValiderareGrovvalidering filValiderareGrovvalideringOchKomplettering = new FilValiderareGrovvalidering();

		public FilvaliderareObjektvalidering filValiderareObjektvalidering = new FilvaliderareObjektvalidering();
		public FilvaliderareSlutvalidering filValiderareSlutvalidering = new FilvaliderareSlutvalidering();
		private readonly Timer _processFileTimer;
		public IFileCompressorAndDecompressor fileCompressorAndDecompressor = new FileCompressorAndDecompressor();

		public IFileSender fileSender = new FileSender();
		public InvalidFileProcessor invalidFileProcessor = new InvalidFileProcessor();

		public Func<bool> HasFilesToProcess = () => false;

		public FileProcessingServiceSend()
		{
			filValiderareObjektvalidering.objectDefinitionValidator = new ObjectDefinitionValidator();
			_processFileTimer = new Timer(1000.0);
			_processFileTimer.Elapsed += processFileTimer_Elapsed;
			// With AutoReset false each Start yields a single tick, so ProcessNextFile or the
			// error handler has to start the timer again, and ticks do not overlap one another.
			_processFileTimer.AutoReset = false;
			_processFileTimer.Start();
		}

		private async void processFileTimer_Elapsed(object source, ElapsedEventArgs e)
		{
			try
			{
				await ProcessNextFile();
			}
			catch (Exception ex)
			{
				// A failed step is logged and the timer started again, so the pipeline goes on.
				Globals.traceLogger.Error("Fel vid behandling av filer att skicka: " + ex.Message, ex);
				_processFileTimer.Start();
			}
		}

        public async Task ProcessNextFile()
        {
            _processFileTimer.Stop();

            // Without a valid IoT hub connection string no stage runs at all, not even validation,
            // and the timer is simply started again.
            if (Globals.iotHubConnectionStringRepository.IsValid(null))
			{
                while (HasFilesToProcess())
                {
					// Sending needs contact with both the API and IoT and no cancellation request.
					// Each loop pass handles one file in one stage, then checks again from the
					// top.
					if(Globals.hostContactDetector.IsConnectedToApi() && Globals.hostContactDetector.IsConnectedToIot() && !Globals.IoTCancellationTokenSource.IsCancellationRequested && fileSender.IsThereSomethingProcess())
					{
						await fileSender.ProcessNextFile();
					} 
					else if (fileCompressorAndDecompressor.IsThereSomethingToProcess())
					{
						fileCompressorAndDecompressor.ProcessNextFile();
					}
					else if (filValiderareSlutvalidering.IsThereSomethingToProcess())
					{
						filValiderareSlutvalidering.ProcessNextFile();
					}
					else if (Globals.hostContactDetector.IsConnectedToApi() && filValiderareObjektvalidering.IsThereSomethingToProcess())
					{ 
						filValiderareObjektvalidering.ProcessNextFile();
					}
					else if (filValiderareGrovvalideringOchKomplettering.IsThereSomethingToProcess())
					{
						filValiderareGrovvalideringOchKomplettering.ProcessNextFile();
					}
					else
					{
						// No stage can act now (no contact, or a file waits for the user): try again on the next tick.
						break;
					}
				}
			}

			_processFileTimer.Start();

		}

		public void ProcessInvalid(ExtendedFileInfo ext)
		{
			invalidFileProcessor.ProcessInvalidFile(ext);
		}
	}
}
