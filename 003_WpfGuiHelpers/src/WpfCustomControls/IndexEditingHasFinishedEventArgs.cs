/*
 * Carries the outcome of an index edit: the selected indices and a selection flag.
 */
using System;
using System.Collections.Generic;

namespace WpfCustomControls
{
    public class IndexEditingHasFinishedEventArgs : EventArgs
    {
        public List<int>? SelectedIndices { get; set; }
        public bool IsSelected { get; set; }
    }
}
