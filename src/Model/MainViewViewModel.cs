/*
 * Drives the main window. The user picks a db4o file and runs a query that loads every stored
 * object and keeps those whose class name passes the type filter. The user then edits field values
 * in the results and saves them back. Commands from the view reach SelectDatabase, ExecuteQuery
 * and SaveChanges through the command bindings built in PrepareBindings. One object container
 * stays open from one query to the next, and SaveChanges writes to whichever container the last
 * query opened. Two flags switch the view between the filter panel and the results panel.
 */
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
        /// <summary>
        /// Opened by ExecuteQuery and left open so SaveChanges can store into it; it is null until
        /// the first query runs.
        /// </summary>
        protected IObjectContainer ObjectContainerInternal;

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
        /// Called from the base constructor, before this class's constructor body runs, so it only
        /// adds bindings and reads none of this class's state.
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
            openFileDialog.DefaultExt = "yap";
            openFileDialog.DereferenceLinks = true;
            openFileDialog.Multiselect = false;
            openFileDialog.Title = "Select the db4o database file";
            // On cancel DatabasePath keeps its previous value; either way the filter panel is
            // opened for the next step.
            if (openFileDialog.ShowDialog().GetValueOrDefault())
            {
                DatabasePath = openFileDialog.FileName;
            }

            AreFiltersExpanded = true;
            AreResultsExpanded = false;
        }

        protected void ExecuteQuery()
        {
            try
            {
                // Old results are dropped first, so a failed query leaves the list empty.
                QueryResult.Clear();

                // db4o locks the file while it is open, so the previous container is closed first.
                if (ObjectContainerInternal != null)
                {
                    ObjectContainerInternal.Close();
                }

                var configuration = Db4oEmbedded.NewConfiguration();

                // Depth 1 lets a store write the fields of the stored object itself, and
                // activation depth 1 loads only the top level of each object.
                configuration.Common.UpdateDepth = 1;
                configuration.Common.ActivationDepth = 1;
                // The container stays open, so the results can be saved to it.
                ObjectContainerInternal = Db4oEmbedded.OpenFile(configuration, DatabasePath);

                // The query has no constraints, so it returns every stored object; filtering by
                // type happens in memory through Matches below.
                var result = Query.GetQuery(ObjectContainerInternal).Execute();

                foreach (GenericObject genericObject in result)
                {
                    if (Query.Matches(genericObject))
                    {
                        QueryResult.Add(new GenericObjectDataModel(genericObject));
                    }
                }

            }
            catch (Exception x)
            {
                MessageBox.Show("ERROR loading objects from database: " + x.ToString());
            }
            finally
            {
                // Runs on success and on error alike, so the view switches to the results panel
                // after every query attempt.
                AreFiltersExpanded = false;
                AreResultsExpanded = true;
            }

        }

        protected void SaveChanges()
        {
            try
            {
                // Stores each result object in the container of the last query.
                foreach (var genericObjectDataModel in QueryResult)
                {
                    ObjectContainerInternal.Store(genericObjectDataModel.Source);
                }
                // A single commit at the end applies all the stores of this pass together.
                ObjectContainerInternal.Commit();
            }
            catch (Exception x)
            {
                MessageBox.Show("ERROR saving objects to database: " + x.ToString());
            }
        }

    }
}
