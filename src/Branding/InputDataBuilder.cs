/*
 * Wraps an array of strings as InputContent items: AddDataContent copies each string into the
 * list, and GetInputData hands that list out.
 */
using System;
using System.Collections.Generic;

namespace AutomationManager.Common.Branding
{
    public class InputDataBuilder : Abstractions.IInputDataBuilder
    {
        private string[] values;
        private List<InputContent> availableValues = new List<InputContent>();

        public InputDataBuilder(string[] values)
        {
            this.values = values;
        }
        /// <summary>
        /// Must run before GetInputData or the list stays empty; each call appends again, so two
        /// calls list every value twice.
        /// </summary>
        public void AddDataContent()
        {
            foreach(var value in values)
            {
                availableValues.Add(new InputContent() { Content = value }); 
            }
        }
        public List<InputContent> GetInputData()
        {
            return availableValues;
        }
    }

    [Serializable]
    public class InputContent : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The empty starting handler lets OnPropertyChanged invoke it without a null check; the
        /// Content setter never raises it.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = delegate { };
        public string Content { get; set; }

        public override string ToString()
        {
            return Content;
        }

        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
