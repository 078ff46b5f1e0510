using System;

namespace Rendania.Model {
    /// <summary>
    /// Exception carrying no message or data of its own.
    /// </summary>
    public class UpdateVerificationException : Exception {
        public UpdateVerificationException() {
        }
    }
}
