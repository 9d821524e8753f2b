using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Db4objects.Db4o;
using Db4objects.Db4o.Ext;
using Db4objects.Db4o.Reflect.Generic;
using Microsoft.Win32;

namespace TEAM.Db4oManagementStudio.View.Model
{
    public class MainViewViewModel : ViewModelBase
    {
        protected string DatabasePathInternal;
        protected QueryDataModel QueryInternal;
        protected bool AreResultsExpandedInternal;
        protected bool AreFiltersExpandedInternal;

        public MainViewViewModel()
        {
            Query = new QueryDataModel();
            QueryResult = new ObservableCollection<GenericObjectDataModel>();
        }
        public string DatabasePath
        {
            get { return DatabasePathInternal; }
            set { Assign(value, ref DatabasePathInternal, () => DatabasePath); }
        }

        public QueryDataModel Query
        {
            get { return QueryInternal; }
            set { Assign(value, ref QueryInternal, () => Query); }
        }

        public ObservableCollection<GenericObjectDataModel> QueryResult { get; protected set; }

        public bool AreResultsExpanded
        {
            get { return AreResultsExpandedInternal; }
            set { Assign(value, ref AreResultsExpandedInternal, () => AreResultsExpanded); }
        }

        public bool AreFiltersExpanded
        {
            get { return AreFiltersExpandedInternal; }
            set { Assign(value, ref AreFiltersExpandedInternal, () => AreFiltersExpanded); }
        }

        /// <summary>
        /// Runs from the base constructor, before the fields of this class are set, so the lambdas
        /// read DatabasePath and Query only when invoked.
        /// </summary>
        protected override void PrepareBindings()
        {
            CommandBindingsInternal.Add(
                new CommandBinding(
                    ViewCommands.SelectDatabaseCommand,
                    (x, y) => SelectDatabase(),
                    (x, y) => { y.CanExecute = true; }));

            CommandBindingsInternal.Add(
                new CommandBinding(
                    ViewCommands.ExecuteQueryCommand,
                    (x, y) => ExecuteQuery(),
                    (x, y) => { y.CanExecute = !string.IsNullOrEmpty(this.DatabasePath); }));

            CommandBindingsInternal.Add(
                new CommandBinding(
                    ViewCommands.SaveChangesCommand,
                    (x, y) => SaveChanges(),
                    (x, y) => { y.CanExecute = true; }));
        }

        protected void SelectDatabase()
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.CheckPathExists = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.DefaultExt = "yap";
            openFileDialog.DereferenceLinks = true;
            openFileDialog.Multiselect = false;
            openFileDialog.Title = "Select the db4o database file";
            // A null dialog result counts as cancel and leaves the previous path unchanged.
            if (openFileDialog.ShowDialog().GetValueOrDefault())
            {
                DatabasePath = openFileDialog.FileName;
            }

            // The panels switch even when the dialog is cancelled.
            AreFiltersExpanded = true;
            AreResultsExpanded = false;
        }

        protected void ExecuteQuery()
        {
            try
            {
                // Earlier results are cleared first so a failed query leaves an empty list.
                QueryResult.Clear();

                var configuration = Db4oEmbedded.NewConfiguration();

                // Depth 0 means no store updates cascade, and activation depth 1 loads only the
                // top level of each object.
                configuration.Common.UpdateDepth = 0;
                configuration.Common.ActivationDepth = 1;
                // The container is closed on leaving this block, so the results hold objects from
                // a closed database.
                using (var oc = Db4oEmbedded.OpenFile(configuration, DatabasePath))
                {
                    // A query without constraints returns every stored object; filtering by type
                    // happens afterwards in memory.
                    var result = oc.Query().Execute();

                    // The foreach cast throws if a result is not a GenericObject, and the error is
                    // reported in the message box.
                    foreach (GenericObject genericObject in result)
                    {
                        if (Query.Matches(genericObject))
                        {
                            QueryResult.Add(new GenericObjectDataModel(genericObject));
                        }
                    }
                }

            }
            catch (Exception x)
            {
                MessageBox.Show("ERROR loading objects from database: " + x.ToString());
            }
            finally
            {
                // Panels switch to results on both success and failure.
                AreFiltersExpanded = false;
                AreResultsExpanded = true;
            }

        }

        protected void SaveChanges()
        {
        }

    }
}
