using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using App.Strings;
using CertificateTools;

namespace AcuClient
{
    /// <summary>
    /// This class permits to manage class instances (Row Entity Objects) from any tables.
    /// </summary>
    [Serializable]
    abstract public class RecordBase : IRequestContext, IRowLoader, IColumnSource, IMetadataProvider
    {

        /// <summary>
        /// -1 means no active row. The constructor moves it to 0 through AddNewRow, and only
        /// ClearRows, RemoveCurrent of the last row or the start of EnumeratePositions bring it
        /// back to -1.
        /// </summary>
        private int _currentIndex = -1;
        
        /// <summary>
        /// Abstract function that must be implemented by all subclasses.
        /// It returns an object array which contains all the classes's property value (in order of declaration).
        /// </summary>
        /// <returns>An object array with the current class property values</returns>
        protected abstract Object[] CreateRow();

        /// <summary> 
        /// class constructor.
        /// The new class instance has 1 empty row entity object by default
        /// </summary>
        protected RecordBase()
        {
            // rows must exist before AddNewRow. CreateRow is called here from the base
            // constructor, before the subclass constructor body runs, so an override must not rely
            // on fields that constructor sets.
            rows = new List<Object[]>();
            AddNewRow();
        }

        #region R.O.W T.R.A.C.K.I.N.G

        private string _WhereCause;
        public void SetRawClause(string value)
        {
            _WhereCause = value;
        }



        private string _WhereOrder;
        public void SetTrailingClause(string value)
        {
            _WhereOrder = value;
        }


        public void SetRawClauseEmpty(bool value)
        {
            // true stores the same value that BuildSetClause and BuildKeyCondition return when
            // they find no column to test. Being non-null, it then replaces the column condition
            // of the next query and lets SelectHeader run without an active row. false clears it.
            SetRawClause(value ? StringTable.GetString56() : null);
        }


        private string _CustomSqlColumns;
        public string GetExtraClause() { return _CustomSqlColumns; }
        public void SetExtraClause(string value)
        {
            _CustomSqlColumns = value;
        }


        private string _TableHint;
        public string GetTableHint() { return _TableHint; }
        public void SetTableHint(string value)
        {
            _TableHint = value;
        }


        public int GetRowCount()
        {
            return rows.Count;
        }



        /// <summary>
        /// returns true if at least 1 auto-increment column is declared, false elsewhere
        /// </summary>
        public virtual bool IsComplete()
        {
            // Only the first attribute of each property is inspected, so a ColumnAttribute
            // declared after another attribute is not seen; every column scan in this class uses
            // the same test. Attributes of an overridden base property are not read, since inherit
            // is false.
            Type tt = this.GetType();
            PropertyInfo[] properties = tt.GetProperties();
            for (int i = 0; i < properties.Length; ++i)
            {
                Object[] attributes = properties[i].GetCustomAttributes(false);
                if (attributes != null && attributes.Length > 0)
                    if (attributes[0].GetType() == typeof(ColumnAttribute) || attributes[0].GetType().IsSubclassOf(typeof(ColumnAttribute)))
                    {
                        if (((ColumnAttribute)attributes[0]).IsAutoIncColumn)
                            return true;
                    }
            }
            return false;
        }


        /// <summary>
        /// Sets the value of the first writable auto-increment column.
        /// Returns false if no such column exists.
        /// </summary>
        public virtual bool HasCode(int value)
        {
            Type tt = this.GetType();
            PropertyInfo[] properties = tt.GetProperties();
            for (int i = 0; i < properties.Length; ++i)
            {
                Object[] attributes = properties[i].GetCustomAttributes(false);
                if (attributes != null && attributes.Length > 0)
                    if (attributes[0].GetType() == typeof(ColumnAttribute) || attributes[0].GetType().IsSubclassOf(typeof(ColumnAttribute)))
                    {
                        if (((ColumnAttribute)attributes[0]).IsAutoIncColumn)
                            if (properties[i].CanWrite)
                            {
                                // The value is a boxed int, so the property must accept an int or
                                // SetValue throws. An auto-increment column without a setter is
                                // skipped, and the search goes on with the next property.
                                properties[i].SetValue(this, value, null);
                                return true;
                            }
                    }
            }
            return false;
        }


        /// <summary>
        /// returns the query to select the rows matching the non-null column values of the current row,
        /// followed by the trailing clause if one is set
        /// </summary>
        public virtual string BuildSelectFilteredSql()
        {
            // Operands are evaluated left to right. SelectHeader must see the raw clause before
            // BuildSetClause clears it, or a bench with no active row would throw. Both the raw
            // and the trailing clause are consumed, so a second call builds its condition from
            // column values.
            return SelectHeader() + BuildSetClause() + ConsumeTrailingClause();
        }


        /// <summary>
        /// returns the query to select a row by its key columns
        /// </summary>
        public virtual string BuildSelectByKeySql()
        {
            return SelectHeader() + BuildKeyCondition();
        }


        /// <summary>
        /// returns the query to delete a row by its key columns
        /// </summary>
        public virtual string Name()
        {
            return DeleteHeader() + BuildKeyCondition();
        }


        /// <summary>
        /// returns the query to delete the rows matching the non-null column values of the current row
        /// </summary>
        public virtual string Kind()
        {
            return DeleteHeader() + BuildSetClause();
        }
        

        /// <summary>
        /// returns the index of the current active row
        /// (active row is activated/deactivated with the function SetCurrentIndex() )
        /// </summary>
        public int GetCurrentIndex()
        {
            return _currentIndex;
        }

        /// <summary>
        /// Set the active row to the index specified in parameter.
        /// It throws a IndexOutOfRangeException if the index does not exist.
        /// </summary>
        public void SetCurrentIndex(int index)
        {
            // The valid range is 0 to rows.Count - 1, so -1 can only be reached through ClearRows,
            // RemoveCurrent or EnumeratePositions.
            if (index < rows.Count && index >= 0)
                _currentIndex = index;
            else
                throw new IndexOutOfRangeException(string.Format(StringTable.InvalidIndexFormat(), index, GetTableName()));
        }


        /// <summary>
        /// Returns the list of Available row indexes 
        /// Range(0, GetRowCount()), each one becoming the active row in turn
        /// </summary>
        public System.Collections.Generic.IEnumerable<int> EnumeratePositions()
        {
            // This runs only when enumeration begins, not when the method is called. Each pass
            // steps the active row forward, so inside a foreach the active row equals the yielded
            // index, and after a full pass it stays on the last row. rows.Count is read on every
            // pass; if RemoveCurrent is called inside the loop, the row that moves into the
            // removed slot is stepped over.
            _currentIndex = -1;
            for ( int i=0; i < rows.Count; ++i )
            {
                SetCurrentIndex(GetCurrentIndex() + 1);
                yield return GetCurrentIndex();
            }
        }


        /// <summary>
        /// Removes the active row from the in-memory bench.
        /// In multiple row benches, select the row first with the SetCurrentIndex( index ) function.
        /// RemoveCurrent does only affect the in-memory bench, it does not remove row in the database.
        /// </summary>
        /// <returns>none</returns>
        public void RemoveCurrent()
        {
            if (_currentIndex >= 0)
            {
                rows.RemoveAt(_currentIndex);
                // Example: with 3 rows and active row 2, removal leaves 2 rows and moves the
                // active row to 1. Active row 0 stays 0 and now points at the former row 1.
                // Removing the only row leaves -1.
                if (_currentIndex >= rows.Count)
                    _currentIndex = rows.Count - 1;
            }
        }


        /// <summary>
        /// Clears the System.Collections.Generic.List which contains the class instances and creates a new initial, empty class instance.
        /// This function does not affect the database.
        /// </summary>
        /// <returns>none</returns>
        public void ResetToNewRow()
        {
            rows.Clear();
            // This leaves exactly one row, active at index 0.
            AddNewRow();
        }


        /// <summary>
        /// Clear the System.Collections.Generic.List which contains the class instances.
        /// Does not create any class instance.
        /// This function does not affect the database.
        /// IMPORTANT NOTE : the active row become -1 because no row exists in the bench.
        /// </summary>
        public void ClearRows()
        {
            rows.Clear();
            _currentIndex = -1;
        }


        /// <summary>
        /// Adds a new empty class instance (row) and makes it the active row.
        /// This function does not affect the database.
        /// </summary>
        /// <returns>none</returns>
        public void AddNewRow()
        {
            rows.Add(CreateRow());
            SetCurrentIndex(rows.Count - 1);
        }



        /// <summary>
        /// Sorts the list of class instances (rows) of the memory bench, not the database.
        /// You must select an existing class instance type property for sorting.
        /// </summary>
        /// <param name="fieldName">You must select an existing class instance type property for sorting</param>
        /// <returns>none</returns>
        public void SortByProperty(string fieldName)
        {
            // We need at least 1 list row 
            if (GetRowCount() == 0)
                return;


            // Determine the field index to order by
            int fieldIndex = 0;
            bool found = false;
            // fieldIndex counts every public property, column or not, and is then used as an index
            // into the row arrays. The element order of CreateRow must therefore match the order
            // GetProperties returns.
            var properties = this.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                // The match on the property name is case-sensitive. An unknown name leaves the
                // rows unsorted, and a null name throws NullReferenceException.
                if (fieldName.Equals(property.Name))
                {
                    _compareIndex = fieldIndex; // we set a new field index to Order By
                    found = true;
                    break;
                }
                ++fieldIndex;
            }

            if (found)
            {
                // List.Sort is not stable, so rows with equal values may change order. The active
                // index is not adjusted and may refer to a different row afterwards.
                rows.Sort(this.DynamicArrayRecordComparison);
            }
        }


        /// _compareIndex is used in DynamicArrayRecordComparison() for SortByProperty() class instances sorting
        private int _compareIndex;
        private int DynamicArrayRecordComparison(Object[] left, Object[] right)
        {
            // dynamic dispatches CompareTo at run time, so the values in the column must be of
            // mutually comparable types. A failure is wrapped by List.Sort in an
            // InvalidOperationException. Nulls sort first, and sentinel values such as
            // Int32.MinValue are compared as ordinary values.
            dynamic d1 = left[_compareIndex];
            dynamic d2 = right[_compareIndex];
            if (d1  ==  null  &&  d2  ==  null)
                return 0;
            else if (d1  ==  null)
                return -1;
            else if (d2  ==  null)
                return 1;
            return d1.CompareTo(d2);
        }


        #endregion // R.O.W T.R.A.C.K.I.N.G




        /// <summary>
        /// Return true if there is at least 1 column where is set a not null value (class attribute value)
        /// Return false if all the class attributes are empty values
        /// </summary>
        protected virtual bool HasAnyValue()
        {
            if (GetCurrentIndex() < 0)
                return false;

            // The raw row array is tested, not NormalizeValue, so a row holding only sentinel
            // values such as Int32.MinValue counts as having a value.
            foreach (Object value in rows[GetCurrentIndex()])
            {
                if (value != null)
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Returns the current RowEntityObject array for Column properties (class attribute array list of the RowEntityObject class instance)
        /// </summary>
        protected Object[] GetCurrentRow()
        {
            if (_currentIndex < 0)
                return null;
            return rows[GetCurrentIndex()];
        }



        /// <summary>
        /// Stores all the class instances of this rweo (Row Entity objects).
        /// </summary>
        protected List<Object[]> rows;


        /// <summary>
        /// Returns the table name of the current RWEO.
        /// 
        /// The following metadata defines the table name of any RWEO subclass :
        /// 1 - [TableAttribute("the rweo table name")]
        /// 2 - the RWEO class name
        /// </summary>
        protected string GetTableName()
        {
            // The attribute is read without inheritance, so a subclass of an attributed class
            // falls back to its own class name.
            TableAttribute attrib = GetType().GetCustomAttributes(typeof(TableAttribute), false).FirstOrDefault() as TableAttribute;
            if (attrib == null)
                return GetType().Name;
            return attrib.TableName;
        }


        /// <summary>
        /// Returns the map of all the readable columns with an assigned (non-null) value.
        /// The dictionnary returned is a ( [parameter name of the column] / [no null column value] ) combination.
        /// Returns an empty map if the active row has no value and no raw clause is set.
        /// 
        /// This function can throw the runtime exception : 
        /// 
        /// MailingException : if the RWEO has no value but a raw clause is set
        /// </summary>
        public virtual Dictionary<String, Object> Extras()
        {
            Dictionary<String, Object> map = new Dictionary<String, Object>();

            if (HasAnyValue() == false)
            {
                // Extras only reads the raw clause, and BuildSelectFilteredSql clears it. With no
                // value in the row, calling Extras before building the SQL throws, and calling it
                // after returns an empty map.
                if (_WhereCause == null)
                    return map;
                throw new MailingException(string.Format(StringTable.NoFilterValueFormat(), GetTableName()));
            }

            foreach (PropertyInfo property in this.GetType().GetProperties())
            {
                Object[] attributes = property.GetCustomAttributes(false);
                if (attributes != null && attributes.Length > 0)
                    if (attributes[0].GetType() == typeof(ColumnAttribute) || attributes[0].GetType().IsSubclassOf(typeof(ColumnAttribute)))
                    {
                        if (property.CanRead)
                        {
                            Object value = property.GetValue(this, null);
                            Object nwvalue = NormalizeValue(value);


                            // This uses the same inclusion test as BuildSetClause (readable,
                            // normalized non-null), so every column named in the filter has a
                            // parameter here.
                            if (nwvalue != null)
                            {
                                // Dictionary.Add throws ArgumentException if two properties map to
                                // the same DbColumnName; the same holds for every map built below.
                                map.Add(StringTable.ParameterPrefix() + ((ColumnAttribute)attributes[0]).DbColumnName, nwvalue);
                            }
                        }
                    }
            }

            return map;
        }

        /// <summary>
        /// Returns a dictionnary Column_Name, Column_Value (of the key columns)
        /// 
        /// The dictionary returned contains all the key columns the can be used to Update/delete/Select the actual RWEO into/from the database
        /// 
        /// This function throws a runtime exception if the RWEO has no value or if a key column has no assigned value
        /// 
        /// </summary>
        public virtual Dictionary<String, Object> Options()
        {
            Dictionary<String, Object> map = new Dictionary<String, Object>();

            if (HasAnyValue() == false)
                throw new MailingException(string.Format(StringTable.NoKeyValueFormat(), GetTableName()));


            foreach (PropertyInfo property in this.GetType().GetProperties())
            {
                Object[] attributes = property.GetCustomAttributes(false);
                if (attributes != null && attributes.Length > 0 && property.CanRead)
                    if (attributes[0].GetType() == typeof(ColumnAttribute) || attributes[0].GetType().IsSubclassOf(typeof(ColumnAttribute)))
                    {

                        if (((ColumnAttribute)attributes[0]).IsKeyColumn)
                        {
                            Object value = property.GetValue(this, null);
                            Object nwvalue = NormalizeValue(value);

                            // Every readable key column must hold a non-sentinel value; the first
                            // missing one aborts the whole map.
                            if (nwvalue == null)
                            {
                                throw new MailingException(string.Format(StringTable.MissingKeyValueFormat(), ((ColumnAttribute)attributes[0]).DbColumnName, GetTableName()));
                            }
                            // Columns ordered sorted by column index as returned in .net  GetProperties()
                            map.Add(StringTable.ParameterPrefix() + ((ColumnAttribute)attributes[0]).DbColumnName,  nwvalue );
                        }
                    }

            }

            return map;
        }


        /// <summary>
        /// returns the map of the non key columns, followed by the key columns when no raw clause is set
        /// Dictionnary is ( [Column name] / [ column value ] )
        /// This function throws the following runtime exception :
        /// 
        /// MailingException : if the RWEO has no value, or if a NOT_NULL column has no assigned value
        /// </summary>
        public virtual Dictionary<String, Object> ToNonKeyDictionary()
        {
            // The raw clause is only read here, not cleared. BuildUpdateByKeySql clears it through
            // BuildKeyCondition. If the SQL is built first, a later call to this method therefore
            // also adds the key columns.
            if (HasAnyValue() == false)
                throw new MailingException(string.Format(StringTable.NoNonKeyValueFormat(), GetTableName()));


            Dictionary<String, Object> map = new Dictionary<String, Object>();


            foreach (PropertyInfo property in this.GetType().GetProperties())
            {
                Object[] attributes = property.GetCustomAttributes(false);
                if (attributes != null && attributes.Length > 0 && property.CanRead)
                    if (attributes[0].GetType() == typeof(ColumnAttribute) || attributes[0].GetType().IsSubclassOf(typeof(ColumnAttribute)))
                    {

                        if (((ColumnAttribute)attributes[0]).IsKeyColumn == false)
                        {
                            // Non-key entries use NonKeyParameterPrefix, while the key entries
                            // added from Options use ParameterPrefix.
                            Object value = NormalizeValue(property.GetValue(this, null));
                            if (((ColumnAttribute)attributes[0]).NotNull && value == null )
                            {
                                throw new MailingException(string.Format(StringTable.MissingNonKeyValueFormat(), ((ColumnAttribute)attributes[0]).DbColumnName, GetTableName()));
                            }

                            // Unlike Extras, null values of nullable columns are kept, so the map
                            // has an entry for every non-key column.
                            map.Add(StringTable.NonKeyParameterPrefix() + ((ColumnAttribute)attributes[0]).DbColumnName, value );
                        }
                    }
            }

            //the key columns are needed when no raw clause replaces the key condition
            if (_WhereCause == null)
                (Options().ToList()).ForEach(x => map.Add(x.Key, x.Value));

            return map;
        }



        /// <summary>
        /// returns the map of all the columns to insert (all but auto-increment columns)
        /// The dictionnary returned is a ( [parameter name of the column] / [column value] ) combination ;
        /// 
        /// This function throws a runtime exception if the RWEO has no value, or if a NOT_NULL column has no assigned value.
        /// </summary>
        public virtual Dictionary<String, Object> Properties()
        {

            if (HasAnyValue() == false)
                throw new MailingException(string.Format(StringTable.NoInsertValueFormat(), GetTableName()));

            Dictionary<String, Object> map = new Dictionary<String, Object>();


            foreach (PropertyInfo property in this.GetType().GetProperties())
            {
                Object[] attributes = property.GetCustomAttributes(false);
                if (attributes != null && attributes.Length > 0 && property.CanRead)
                    if (attributes[0].GetType() == typeof(ColumnAttribute) || attributes[0].GetType().IsSubclassOf(typeof(ColumnAttribute)))
                    {

                        // Auto-increment columns are left out, and nullable columns are kept with
                        // null values. The filter matches the column list of Description, so both
                        // list the same columns in the same order.
                        if (((ColumnAttribute)attributes[0]).IsAutoIncColumn == false)
                        {
                            Object value = NormalizeValue(property.GetValue(this, null));

                            if (((ColumnAttribute)attributes[0]).NotNull && value == null)
                            {
                                throw new MailingException(string.Format(StringTable.MissingInsertValueFormat(), ((ColumnAttribute)attributes[0]).DbColumnName, GetTableName()));
                            }
                            
                            map.Add(StringTable.ParameterPrefix() + ((ColumnAttribute)attributes[0]).DbColumnName, value);
                        }
                    }
            }
            return map;
        }


        /// <summary>
        /// returns the DB query for INSERT statement. Ex : INSERT INTO ADMIN_USERS (tel, firstname, age) VALUES (@tel, @firstname, @age)
        /// </summary>
        public virtual string Description()
        {
            if (HasAnyValue() == false)
                throw new MailingException(string.Format(StringTable.NoInsertValueFormat(), GetTableName()));

            System.Text.StringBuilder q = new System.Text.StringBuilder(StringTable.InsertIntoKeyword());

            System.Text.StringBuilder q2 =  new System.Text.StringBuilder(StringTable.ValuesKeyword());

            q.Append(GetTableName()).Append(StringTable.ColumnListOpen());

            PropertyInfo[] properties = this.GetType().GetProperties();

            bool needComa = false;
            for (int i = 0; i < properties.Length; ++i)
            {

                Object[] attributes = properties[i].GetCustomAttributes(false);
                if (attributes != null && attributes.Length > 0 && properties[i].CanRead)
                {
                    if (attributes[0].GetType() == typeof(ColumnAttribute) || attributes[0].GetType().IsSubclassOf(typeof(ColumnAttribute)))
                    {
                        if (((ColumnAttribute)attributes[0]).IsAutoIncColumn == false)
                        {
                            Object value = properties[i].GetValue(this, null);

                            if (NormalizeValue(value) == null &&  ((ColumnAttribute)attributes[0]).NotNull)
                                throw new MailingException(string.Format(StringTable.MissingInsertColumnFormat(), ((ColumnAttribute)attributes[0]).DbColumnName, GetTableName()));

                            if (needComa)
                            {
                                q.Append(',');
                                q2.Append(',');
                            }
                            else
                                needComa = true;

                            q.Append(((ColumnAttribute)attributes[0]).DbColumnName);
                            q2.Append('@').Append(((ColumnAttribute)attributes[0]).DbColumnName);
                        }
                    }
                }
            }

            q.Append(')');
            q2.Append(')');

            return q.ToString() + q2.ToString();
        }





        /// <summary>
        /// returns the DB query for UPDATE statement of the non key columns, followed by the key condition
        /// </summary>
        public virtual string BuildUpdateByKeySql()
        {
            if (HasAnyValue() == false)
                throw new MailingException(string.Format(StringTable.NoUpdateValueFormat(), GetTableName()));

            var q = new System.Text.StringBuilder(StringTable.UpdateKeyword());
            q.Append(GetTableName()).Append(StringTable.GetString121());

            var properties = this.GetType().GetProperties();
            bool needComa = false;

            
            for (int i = 0; i < properties.Length; ++i)
            {
                var attributes = properties[i].GetCustomAttributes(false);
                if (attributes != null && attributes.Length > 0 && properties[i].CanRead)
                {
                    if (attributes[0].GetType() == typeof(ColumnAttribute) || attributes[0].GetType().IsSubclassOf(typeof(ColumnAttribute)))
                    {
                        if (((ColumnAttribute)attributes[0]).IsKeyColumn == false)
                        {
                            Object value = properties[i].GetValue(this, null);

                            if (NormalizeValue(value) == null && ((ColumnAttribute)attributes[0]).NotNull)
                                throw new MailingException(string.Format(StringTable.MissingUpdateColumnFormat(), ((ColumnAttribute)attributes[0]).DbColumnName, GetTableName()));

                            if (needComa)
                                q.Append(',');
                            else
                            {
                                needComa = true;
                                // The SET text is emitted only before the first non-key column.
                                // With no non-key column, the statement is the header followed
                                // directly by the key condition.
                                q.Append(StringTable.SetKeyword());
                            }

                            q.Append(((ColumnAttribute)attributes[0]).DbColumnName).Append(StringTable.UpdateAssignment()).Append(((ColumnAttribute)attributes[0]).DbColumnName);
                        }
                    }
                }
            }
            // BuildKeyCondition consumes the raw clause and throws if a key column has no value.
            return q.ToString() + BuildKeyCondition();
        }



        /// <summary>
        /// Returns the DB query for Select statement, listing the writable columns of the table
        /// </summary>
        protected string SelectHeader()
        {
            // Without an active row, a query can only be built when a raw clause is set. This
            // method reads that clause but leaves it in place.
            if (GetCurrentIndex() == -1 && _WhereCause == null)
                throw new MailingException(string.Format(StringTable.NoSelectRowFormat(), GetTableName()));

            var q = new System.Text.StringBuilder(StringTable.SelectKeyword());

            bool needComa = false;
            foreach (PropertyInfo property in this.GetType().GetProperties())
            {
                Object[] attributes = property.GetCustomAttributes(false);
                if (attributes != null && attributes.Length > 0)
                {
                    if (attributes[0].GetType() == typeof(ColumnAttribute) || attributes[0].GetType().IsSubclassOf(typeof(ColumnAttribute)))
                    {
                        // Only writable column properties are selected; read-only ones are left
                        // out of the SELECT list while still appearing in the filters.
                        if (property.CanWrite)
                        {
                            if (needComa)
                                q.Append(',');
                            else
                                needComa = true;

                            q.Append(((ColumnAttribute)attributes[0]).DbColumnName);
                        }
                    }
                }
            }
            return q.Append(StringTable.FromKeyword()).Append(GetTableName()).Append(StringTable.GetString121()).ToString();
        }


        /// <summary>
        /// returns the DB query for DELETE statement, without the where clause
        /// Ex : DELETE FROM tblUSERS
        /// </summary>
        protected string DeleteHeader()
        {
            System.Text.StringBuilder q = new System.Text.StringBuilder(StringTable.DeleteFromKeyword());
            return q.Append(GetTableName()).Append(StringTable.GetString121()).ToString();
        }



        /// <summary>
        /// Returns the trailing clause set with SetTrailingClause(...) and clears it.
        /// Returns an empty DB query if no trailing clause is defined
        ///</summary>
       protected string ConsumeTrailingClause()
       {
            // The trailing clause is one-shot: it is cleared here whether or not it was set.
            string err = StringTable.GetString56();

            if (_WhereOrder != null)
            {
                err = StringTable.GetString121() + _WhereOrder;
            }

            _WhereOrder = null;
            return err;
        }


        /// <summary>
        /// Returns the raw clause if one is set (and clears it);
        /// otherwise returns the condition on all the columns of the active row which have an assigned value,
        /// or an empty DB query if no column has a value.
        /// </summary>
        protected string BuildSetClause()
        {
            if (_WhereCause != null)
            {
               // The raw clause is returned as is, in place of everything this method would build
               // including its leading text. It is cleared so it applies to one query only.
               string whereCause = _WhereCause;
               _WhereCause = null;
               return whereCause;
            }

            if (HasAnyValue() == false)
                throw new MailingException(string.Format(StringTable.NoFilterRowFormat(), GetTableName()));

            var q = new System.Text.StringBuilder(StringTable.GetString178());

            bool needComa = false;
            foreach (var property in this.GetType().GetProperties())
            {
                Object[] attributes = property.GetCustomAttributes(false);
                if (attributes != null && attributes.Length > 0)
                {
                    if (attributes[0].GetType() == typeof(ColumnAttribute) || attributes[0].GetType().IsSubclassOf(typeof(ColumnAttribute)))
                    {
                        if (property.CanRead)
                        {
                            Object value = property.GetValue(this, null);

                            // Columns holding a sentinel value are skipped. If every set value is
                            // a sentinel, the no-condition result is returned even though
                            // HasAnyValue passed.
                            if (NormalizeValue(value) != null)
                            {
                                if (needComa)
                                    q.Append(StringTable.GetString179());
                                else
                                    needComa = true;

                                q.Append(((ColumnAttribute)attributes[0]).DbColumnName).Append(StringTable.ParameterAssignment()).Append(((ColumnAttribute)attributes[0]).DbColumnName);
                            }
                        }
                    }
                }
            }

            if (!needComa)
                return StringTable.GetString56();
            return q.ToString();
        }


        /// <summary>
        /// Returns null for unassigned values (null, Int32.MinValue, Double.MinValue, DateTime.MinValue),
        /// the value itself otherwise.
        /// </summary>
        protected Object NormalizeValue(Object value)
        {
            if (value == null)
                return null;

            // Only exact Int32, Double and DateTime values are mapped; Int64, Single, Decimal and
            // zero stay as they are. A boxed int? arrives as a plain Int32, so it is handled too.
            // Example: -2147483648 (Int32.MinValue) becomes null, while -2147483647 is kept.
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Int32:
                    if (((Int32)(value)) == Int32.MinValue) 
                        return null;
                    break;

                case TypeCode.Double:
                    if (((Double)(value)) == Double.MinValue)
                        return null;
                    break;

                default:
                    if (TypeCode.DateTime == Type.GetTypeCode(value.GetType()))
                        if (((DateTime)(value)) == DateTime.MinValue)
                            return null;
                    break;
            }
            return value;
        }



        /// <summary>
        /// Returns the raw clause if one is set (and clears it);
        /// otherwise returns the condition on all the key columns (1 to n columns),
        /// or an empty DB query if no key column is declared.
        /// </summary>
        protected string BuildKeyCondition()
        {
            if (_WhereCause != null)
            {
               string whereCause = _WhereCause;
               _WhereCause = null;
               return whereCause;
            }

            // There is no HasAnyValue check here; each key column is tested below instead. With no
            // key column declared, the no-condition result is returned.
            if (GetCurrentIndex() == -1)
                throw new MailingException(string.Format(StringTable.NoKeyRowFormat(), GetTableName()));

            var q = new System.Text.StringBuilder(StringTable.GetString178());

            bool needComa = false;
            foreach (var property in this.GetType().GetProperties())
            {
                Object[] attributes = property.GetCustomAttributes(false);
                if (attributes != null && attributes.Length > 0 && property.CanRead)
                {
                    if (attributes[0].GetType() == typeof(ColumnAttribute) || attributes[0].GetType().IsSubclassOf(typeof(ColumnAttribute)))
                    {
                        if (((ColumnAttribute)attributes[0]).IsKeyColumn)
                        {
                            Object value = property.GetValue(this, null);

                            if (NormalizeValue(value) == null)
                                throw new MailingException(string.Format(StringTable.MissingKeyConditionFormat(), ((ColumnAttribute)attributes[0]).DbColumnName, GetTableName()));

                            if (needComa)
                                q.Append(StringTable.GetString179());
                            else
                                needComa = true;

                            q.Append(((ColumnAttribute)attributes[0]).DbColumnName).Append(StringTable.ParameterAssignment()).Append(((ColumnAttribute)attributes[0]).DbColumnName);
                        }
                    }
                }
            }

            if (!needComa)
                return StringTable.GetString56();
            return q.ToString();
        }


        /// <summary>
        /// Resets every readable and writable property holding a value to the default of its type
        /// (null, zero, false, '\0' or DateTime.MinValue). Other types are left unchanged.
        /// </summary>
        protected void ResetPropertiesToDefaults()
        {
            Object value = null;
            foreach (PropertyInfo property in this.GetType().GetProperties())
            {
                if (property.CanRead && property.CanWrite)
                {
                    try
                    {
                        // A getter that throws reaches here as a TargetInvocationException, and
                        // that property is skipped.
                        value = property.GetValue(this, null);
                    }
                    catch (TargetInvocationException)
                    {
                        continue;
                    }

                    // Null values are skipped. Strings and other types without a case below keep
                    // their value.
                    if (value != null)
                    {
                        Type type = value.GetType();
                        // This is tested on the declared type, because a boxed Nullable<T> reports
                        // its underlying type from GetType().
                        if (Nullable.GetUnderlyingType(property.PropertyType) != null)
                        {
                            property.SetValue(this, null);
                        }
                        else
                        {
                            switch (Type.GetTypeCode(type))
                            {
                                case TypeCode.Int16:
                                case TypeCode.UInt16:
                                case TypeCode.Int32:
                                case TypeCode.UInt32:
                                case TypeCode.Int64:
                                case TypeCode.UInt64:
                                    // ChangeType turns the int 0 into the exact property type,
                                    // because SetValue would reject a boxed int for a long or
                                    // short property. Integers reset to 0, not Int32.MinValue, so
                                    // NormalizeValue treats them as assigned.
                                    property.SetValue(this, Convert.ChangeType(0, Type.GetTypeCode(type)));
                                    break;

                                case TypeCode.Boolean:
                                    property.SetValue(this, false);
                                    break;

                                case TypeCode.Char:
                                case TypeCode.SByte:
                                case TypeCode.Byte:
                                    property.SetValue(this, Convert.ChangeType(0, Type.GetTypeCode(type)));
                                    break;

                                case TypeCode.DateTime:
                                    // DateTime.MinValue is the sentinel that NormalizeValue reads
                                    // as unassigned.
                                    property.SetValue(this, DateTime.MinValue);
                                    break;

                                case TypeCode.Single:
                                case TypeCode.Double:
                                case TypeCode.Decimal:
                                    property.SetValue(this, Convert.ChangeType(0d, Type.GetTypeCode(type)));
                                    break;
                            }
                        }
                    }
                }
            }
        }

        string IRowLoader.E() { return BuildSelectByKeySql(); }
        Dictionary<string, object> IRowLoader.B() { return Options(); }
        string IRowLoader.e() { return BuildSelectFilteredSql(); }
        Dictionary<string, object> IRowLoader.b() { return Extras(); }
        /// <summary>
        /// This is a select with no condition, followed only by the trailing clause. The raw clause
        /// is read by SelectHeader but is neither used nor cleared.
        /// </summary>
        string IRowLoader.d() { return SelectHeader() + ConsumeTrailingClause(); }
        void IRowLoader.F() { ClearRows(); }
        void IRowLoader.f() { AddNewRow(); }
        /// <summary>
        /// G and g share the raw clause; the order of calls matters as noted in ToNonKeyDictionary.
        /// </summary>
        string IColumnSource.G() { return BuildUpdateByKeySql(); }
        Dictionary<string, object> IColumnSource.g() { return ToNonKeyDictionary(); }
    
    
    }// class
}// namespace
