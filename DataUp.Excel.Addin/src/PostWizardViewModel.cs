using System;
using System.Collections.Generic;
using System.Windows.Input;
using DataUp.Excel.Common;

namespace DataUp.Excel.Addin
{
    /// <summary>
    /// The steps of the post wizard, by tab position.
    /// </summary>
    public enum WizardSteps
    {
        Repository = 0,
        Metadata = 1,
        Post = 2
    }

    /// <summary>
    /// The post wizard: choose a repository, complete the file metadata, then post.
    /// </summary>
    public class PostWizardViewModel : ViewModelBase
    {
        WizardSteps currentStep;
        bool showIdentifier;
        string identifier, message;

        public PostWizardViewModel(RepositoryDetailListViewModel repositories, MetadataListViewModel metadata)
        {
            RepositoryDetailListViewModel = repositories;
            MetadataListViewModel = metadata;
            Steps = new List<TabState> { new TabState { ShowNext = true }, new TabState { ShowBack = true, ShowNext = true }, new TabState { ShowBack = true, ShowPost = true } };
            Steps.ForEach(step => step.ShowCancel = true);
            Steps[0].IsEnabled = true;
            CurrentStep = WizardSteps.Repository;
            NextCommand = new DelegateCommand(Next);
            BackCommand = new DelegateCommand(() => CurrentStep = CurrentStep - 1);
            PostCommand = new DelegateCommand(() => Controller.Instance.PostFile(this));
            OkCommand = new DelegateCommand(() => RequestClose.OnFire(this, EventArgs.Empty));
        }

        public RepositoryDetailListViewModel RepositoryDetailListViewModel { get; private set; }

        public MetadataListViewModel MetadataListViewModel { get; private set; }

        /// <summary>
        /// One TabState per step, indexed by WizardSteps.
        /// </summary>
        public List<TabState> Steps { get; private set; }

        public WizardSteps CurrentStep
        {
            get { return currentStep; }
            set
            {
                currentStep = value;
                for (int i = 0; i < Steps.Count; i++)
                {
                    Steps[i].IsCurrent = i == (int)value;
                }
                OnNotifyPropertyChanged("CurrentStep");
            }
        }

        /// <summary>
        /// Whether the panel with the identifier of the post is shown.
        /// </summary>
        public bool ShowIdentifier
        {
            get { return showIdentifier; }
            set
            {
                showIdentifier = value;
                OnNotifyPropertyChanged("ShowIdentifier");
            }
        }

        public string Identifier
        {
            get { return identifier; }
            set
            {
                identifier = value;
                OnNotifyPropertyChanged("Identifier");
            }
        }

        /// <summary>
        /// Why the last post was refused, if it was.
        /// </summary>
        public string Message
        {
            get { return message; }
            set
            {
                message = value;
                OnNotifyPropertyChanged("Message");
            }
        }

        public ICommand NextCommand { get; private set; }

        public ICommand BackCommand { get; private set; }

        public ICommand PostCommand { get; private set; }

        public ICommand OkCommand { get; private set; }

        public event EventHandler RequestClose;

        /// <summary>
        /// Moves on when the current step is complete: valid repository details (then cached), or
        /// valid file metadata.
        /// </summary>
        private void Next()
        {
            if (CurrentStep == WizardSteps.Repository)
            {
                if (!RepositoryDetailListViewModel.RepositoryDetailsViewModel.IsValid())
                    return;
                RepositoryDetailListViewModel.RepositoryDetailsViewModel.UpdateCache();
            }
            else if (!MetadataListViewModel.IsValid())
            {
                return;
            }
            Steps[(int)CurrentStep].IsComplete = true;
            Steps[(int)CurrentStep + 1].IsEnabled = true;
            CurrentStep = CurrentStep + 1;
        }
    }
}
