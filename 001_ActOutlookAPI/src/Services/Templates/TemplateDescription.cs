using System;
using System.Collections.Generic;
using System.ComponentModel;

using CallerMemberNameAttribute = System.Runtime.CompilerServices.CallerMemberNameAttribute;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using PropertyChangedEventHandler = System.ComponentModel.PropertyChangedEventHandler;

namespace Act.Outlook.API.Services.Templates
{
    /// <summary>
    /// This object definition is what is saved in the templates.xml file that is in the same directory as the
    /// settings file.  This is a file to manage different template files that can be created by the user.
    /// </summary>
    public class TemplateDescription : ICloneable, INotifyPropertyChanged
    {
        #region Private member variables

        private string _id;
        private string _name;
        private string _description;

        #endregion

        #region Public properties

        /// <summary>
        /// Wizard file ID (file in the templates directory Id.xml)
        /// </summary>
        public string Id
        {
            // The Id is also the body file name, Id + ".xml" in the Templates folder, so changing
            // it points to a different file.
            get => this._id;
            set => SetField(ref _id, value);
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get => this._name;
            set => SetField(ref _name, value);
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get => this._description;
            set => SetField(ref _description, value);
        }

        #endregion
        #region Clone

        /// <summary>
        /// Clone this object
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The copy has no PropertyChanged subscribers, and edits to it do not reach this
            // instance.
            return new TemplateDescription { Id = this.Id, Name = this.Name, Description = this.Description };
        }

        #endregion
        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // An equal value returns false and raises nothing, so only real changes notify.
            // Strings compare by value here.
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            // CallerMemberName fills in the calling property, for example "Name" when set from the
            // Name setter.
            OnPropertyChanged(propertyName);
            return true;
        }

        #endregion
    }
}
