/*
 * A base recognizer that leaves single and plain multi-result recognition abstract. It gives the
 * progress-aware RecognizeMulti a default that calls the plain overload and reports progress
 * around it.
 */
using System.Collections.Generic;
using Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress;

namespace RalleTro.WELTERIX.DocEngine.Transformation.TemplateRecognition
{
    public abstract class TemplateRecognizerBase: ITemplateRecognizer
    {
        public abstract FileImporterBase Recognize(string fileName, byte[] documentImage);

        public abstract IEnumerable<FileImporterBase> RecognizeMulti(string fileName, byte[] documentImage);

        public virtual IEnumerable<FileImporterBase> RecognizeMulti(string fileName, byte[] documentImage, IProcessProgress processProgress)
        {
            if (processProgress == null)
            {
                processProgress = new NullProcessProgress();
            }
            
            // The whole recognition counts as one step: 0 of 1 before the call and 1 of 1 after
            // it, so an exception thrown by RecognizeMulti leaves the count at 0.
            processProgress.StepCount = 1;
            processProgress.CompletedSteps = 0;
            
            var result = RecognizeMulti(fileName, documentImage);
            
            processProgress.CompletedSteps = 1;
            
            return result;
        }
    }    
}
