using System.ComponentModel.Composition;
using System.Threading.Tasks;
using CyvaTro.Abstract;
using CyvaTro.Efts;
using CyvaTro.Efts.Abstract;

namespace CyvaTro.Signatures.Topaz.Services
{
    /// <summary>
    /// Hands the exported <see cref="ISignatureDecryption"/> to <see cref="EftsFile.SignatureDecryption"/>
    /// as soon as the start-up initializations are composed, so legacy "SubjectSig"/"OfficialSig" fields can be read.
    /// </summary>
    internal class TopazSignatureDecryptInitialization : IInitialization
    {
        private readonly ISignatureDecryption _signatureDecryption;

        [ImportingConstructor]
        public TopazSignatureDecryptInitialization(ISignatureDecryption signatureDecryption)
        {
            _signatureDecryption = signatureDecryption;
            // Set here as well as in ExecuteAsync, so the decryptor is available as soon as this
            // part is composed, before any initialization runs.
            EftsFile.SignatureDecryption = signatureDecryption;
        }

        /// <summary>
        /// It always runs and never reports failure.
        /// </summary>
        public bool CanExecute => true;

        public bool OperationSuccessful { get; set; }

        public Task ExecuteAsync()
        {
            EftsFile.SignatureDecryption = _signatureDecryption;
            OperationSuccessful = true;
            return Task.CompletedTask;
        }
    }
}
