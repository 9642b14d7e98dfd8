/*
 * Holds the repository name, user name and password for the posting credentials dialog, and raises
 * a property-change notification on each set so bound controls refresh. Update fills these from a
 * saved RepositoryModel and falls back to the first entry of Repositories when no name was saved.
 * The constructor builds PostFileCommand, which raises RequestClose only when all three fields are
 * filled in and otherwise shows a message box. A handler with the shape of
 * UserCredentials.OnRequestClose can listen to RequestClose to end the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DataUp.Excel.BizLogic;
using DataUp.Excel.Common;

namespace DataUp.Excel.Addin
{
    public class RepositoryViewModel : ViewModelBase
    {
        private string repositoryName;

        public string RepositoryName
        {
            get { return repositoryName; }
            set
            {
                repositoryName = value;
                OnNotifyPropertyChanged("RepositoryName");
            }
        }
        private string userName;

        public string UserName
        {
            get { return userName; }
            set
            {
                userName = value;
                OnNotifyPropertyChanged("UserName");
            }
        }

        private string userPassword;

        public string UserPassword
        {
            get { return userPassword; }
            set 
            {
                userPassword = value;
                OnNotifyPropertyChanged("UserPassword");
            }
        }

        private ICommand postFileCommand;

        public ICommand PostFileCommand
        {
            get { return postFileCommand; }
            set
            {
                // Notifies only when a different command instance is assigned, whereas the string
                // and list properties notify on every set, even when the value is unchanged.
                if (!ReferenceEquals(postFileCommand, value))
                {
                    postFileCommand = value;
                    OnNotifyPropertyChanged("PostFileCommand");
                }
            }
        }
        private List<string> repositories;

        public List<string> Repositories
        {
            get { return repositories; }
            set 
            {
                repositories = value;
                OnNotifyPropertyChanged("Repositories");
            }
        }

        public RepositoryViewModel()
        {
            InitCommands();
        }

        public void Update(RepositoryModel model)
        {
            // A null, empty or whitespace saved name falls back to the first repository. This
            // needs Repositories to be set first: a null list throws, and an empty list leaves
            // RepositoryName null.
            if (string.IsNullOrWhiteSpace(model.RepositoryName))
                this.RepositoryName = Repositories.FirstOrDefault();
            else
                this.RepositoryName = model.RepositoryName;

            this.UserName = model.UserName;
            this.UserPassword = model.UserPassword;
        }

        public event EventHandler RequestClose;
        public void OnRequestClose()
        {
            RequestClose.OnFire(this, EventArgs.Empty);
        }

        private void InitCommands()
        {
            // The MetadataListViewModel parameter is ignored, and only this object's three fields
            // decide the outcome. For example, an empty password keeps the window open and shows
            // the prompt.
            PostFileCommand = new DelegateCommand<MetadataListViewModel>(delegate(MetadataListViewModel viewModel)
            {
                // The window closes only when user name, password and repository name are all given.
                if (!string.IsNullOrEmpty(this.UserName) && !string.IsNullOrEmpty(this.UserPassword) && !string.IsNullOrEmpty(this.RepositoryName))
                {
                    this.OnRequestClose();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Please enter all fields => *UserName, *Password, *RepositoryName", "DCXL");
                }
            }
            );
        }
    }
}
