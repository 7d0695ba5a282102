using System;
using SyreVan.Deployment.Client.Model.Utils;

namespace SyreVan.Deployment.Client.Model.Process
{
    /// <summary>The percentage done of the running step; it reads 0 once the state has moved on.</summary>
    public class ProgressMonitor
    {
        private readonly Func<State> _getState;
        private State _state;
        private int _progress;

        public ProgressMonitor(Func<State> getState)
        {
            _getState = getState;
        }

        public event EventHandler<EventArgs<int>> ProgressChanged;

        public int Progress => _getState() == _state ? _progress : 0;

        public void Report(int percent)
        {
            _state = _getState();
            _progress = percent;
            ProgressChanged?.Invoke(this, new EventArgs<int>(percent));
        }
    }
}
