using System;
using System.Data;
using System.Reflection;
using System.Collections;

namespace PrireTec.Libraries.Finance.Trading.Indicators.ADO {

	/// <summary> Provides database connectivity functionality to the indicator library
	/// classes.
	/// </summary>
	public class ADOMediator
	{
		private const System.String INDEXED_NAMED_PARAM_PREFIX = "name";
		private System.Data.IDbConnection inputConnection = null;
		private System.Data.IDbConnection outputConnection = null;
		private System.Object reference = null;
		private System.Type[] classLibraryTypes = new System.Type[] { typeof(PrireTec.Libraries.Finance.Trading.Indicators.AccumulateDistribute), typeof(PrireTec.Libraries.Finance.Trading.Indicators.Aroon), typeof(PrireTec.Libraries.Finance.Trading.Indicators.BollingerBands), typeof(PrireTec.Libraries.Finance.Trading.Indicators.DirectionalMovementIndicator), typeof(PrireTec.Libraries.Finance.Trading.Indicators.Filters), typeof(PrireTec.Libraries.Finance.Trading.Indicators.MarketStrength), typeof(PrireTec.Libraries.Finance.Trading.Indicators.MeanReversion), typeof(PrireTec.Libraries.Finance.Trading.Indicators.MovingAverage), typeof(PrireTec.Libraries.Finance.Trading.Indicators.Oscillators), typeof(PrireTec.Libraries.Finance.Trading.Indicators.Stochastics) };
        private System.Reflection.MethodInfo[] sortedMethods = null;

		/// <summary>Deals with the sorting of the reflected methods.</summary>
		private class MethodComparer : IComparer
		{
			/// <summary>Compares the objects (MethodInfos) according to the parameters length.</summary>
			/// <param name="o1">The first method to be compared.</param>
			/// <param name="o2">The second method to be compared.</param>
			/// <returns>A negative value if o1 has more parameters than o2, 0 if both have the same number of parameters and a positive value if o2 has more parameters than o1.</returns>
			public int Compare(Object o1, Object o2)
			{
				// Sorts by descending parameter count. Array.Sort is not stable, so the order of
				// methods with equal counts is not fixed.
				return - ((System.Reflection.MethodInfo)o1).GetParameters().Length +  ((System.Reflection.MethodInfo)o2).GetParameters().Length;
			}
		}

		/// <summary>Initialises a new instance of the ADOMediatorClass.</summary>
		/// <param name="inputConnectionDriver">ADO.NET driver of the input database.</param>
		/// <param name="inputConnectionString">Connection string to input database.</param>
		/// <param name="outputConnectionDriver">ADO.NET driver of the output database.</param>
		/// <param name="outputConnectionString">Connection string to output database.</param>
		public ADOMediator(System.Type inputConnectionDriver, System.String inputConnectionString, System.Type outputConnectionDriver, System.String outputConnectionString)
		{
			//Initialise database connection.
			try
			{
				// A connection is opened only when both the driver and the string are given.
				// Otherwise that side stays null.
				if (inputConnectionDriver != null && inputConnectionString != null)
				{
					//Get default constructor and create instance.
					System.Reflection.ConstructorInfo constructorInfo = inputConnectionDriver.GetConstructor(new System.Type[] { });
					// The driver type needs a public parameterless constructor and must implement
					// IDbConnection. If not, the failure here is wrapped in the catch below.
					this.inputConnection = (IDbConnection) constructorInfo.Invoke(null);
					//Set the connection String.
					this.inputConnection.ConnectionString = inputConnectionString;
					//Now open the connection.
					this.inputConnection.Open();
				}
				if (outputConnectionDriver != null && outputConnectionString != null)
				{
					//Get default constructor and create instance.
					System.Reflection.ConstructorInfo constructorInfo = outputConnectionDriver.GetConstructor(new System.Type[] { });
					this.outputConnection = (IDbConnection) constructorInfo.Invoke(null);
					//Set the connection String.
					this.outputConnection.ConnectionString = outputConnectionString;
					//Now open the connection.
					this.outputConnection.Open();
				}
			}
			catch(System.Exception e)
			{
				// If the output connection fails after the input one opened, the input connection
				// is left open and this object is never returned.
				throw new ADOMediatorException("Unable to establish database connections." + e);
			}

			//Check if no connection string has been set.
			if (this.inputConnection == null && this.outputConnection == null) throw new ADOMediatorException("Please provide at least the input or the output connection parameters.");
		}

		/// <summary> Gets/Sets the object instance with the appropriate methods to wrap.
		/// @exception ADOMediatorException if the Object instance is not from the list of valid instances.
		/// @return the object instance
		/// </summary>
		/// <value>The instance to the object to wrap.</value>
		public System.Object UnderlyingInstance
		{
			get
			{
				return reference;
			}

			set
			{
				// A null value or an unlisted type throws before any field is changed, so the
				// previous instance and its sorted methods are kept.
				if (value == null) throw new ADOMediatorException("Underlying instance reference is null. Only class instances of the PrireTec Technical Indicators namespace may be assigned to this instance of the ADO Mediator (e.g. a AccumulateDistribute instance).");

				System.Type valueType = value.GetType();
				bool match = false;
				// Requires an exact type match, so subclasses of the listed indicator classes are
				// rejected.
				foreach(System.Type element in classLibraryTypes) if (element.Equals(valueType)) 
				{
					match = true;
					break;
				}

				if (match) reference = value;
				else throw new ADOMediatorException("Only class instances of the PrireTec Technical Indicators namespace may be assigned to this instance of the ADO Mediator (e.g. a AccumulateDistribute instance).");

				//Sort the methods
				sortedMethods = getSortedMethods();
			}
		}

		/// <summary>Changes the input database connection. The connection will only change
		/// upon successful connectivity.</summary>
		/// <param name="inputConnectionDriver">The ADO.NET driver of the input database.</param>
		/// <param name="inputConnectionString">Connection string to input database.</param>
		public void setInputConnection(System.Type inputConnectionDriver, System.String inputConnectionString)
		{
			//Initialise database connection.
			System.Data.IDbConnection temp = null;
			try
			{
				// With a null driver or string, temp stays null and the current connection is kept
				// without any error.
				if (inputConnectionDriver != null && inputConnectionString != null)
				{
					//Get default constructor and create instance.
					System.Reflection.ConstructorInfo constructorInfo = inputConnectionDriver.GetConstructor(new System.Type[] { });
					temp = (IDbConnection) constructorInfo.Invoke(null);
					//Set the connection String.
					temp.ConnectionString = inputConnectionString;
					//Now open the connection.
					temp.Open();
				}
			}
			catch(System.Exception e)
			{
				throw new ADOMediatorException("Unable to establish database connection." + e);
			}

			//Assign connection to field and close old input connection, if open.
			if (temp != null) 
			{
				try
				{
					// The old connection may be null or already closed. Any failure is ignored so
					// the swap still happens.
					this.inputConnection.Close();
				}
				catch(System.Exception) {}
				this.inputConnection = temp;
			}
		}

		/// <summary>Changes the output database connection. The connection will only change
		/// upon successful connectivity.</summary>
		/// <param name="outputConnectionDriver">The ADO.NET driver of the output database.</param>
		/// <param name="outputConnectionString">Connection string to output database.</param>
		public void setOutputConnection(System.Type outputConnectionDriver, System.String outputConnectionString)
		{
			//Initialise database connection.
			System.Data.IDbConnection temp = null;
			try
			{
				// With a null driver or string, temp stays null and the current connection is kept
				// without any error.
				if (outputConnectionDriver != null && outputConnectionString != null)
				{
					//Get default constructor and create instance.
					System.Reflection.ConstructorInfo constructorInfo = outputConnectionDriver.GetConstructor(new System.Type[] { });
					temp = (IDbConnection) constructorInfo.Invoke(null);
					//Set the connection String.
					temp.ConnectionString = outputConnectionString;
					//Now open the connection.
					temp.Open();
				}
			}
			catch(System.Exception e)
			{
				throw new ADOMediatorException("Unable to establish database connection." + e);
			}

			//Assign connection to field and close old output connection, if open.
			if (temp != null) 
			{
				try
				{
					// The old connection may be null or already closed. Any failure is ignored so
					// the swap still happens.
					this.outputConnection.Close();
				}
				catch(System.Exception) {}
				this.outputConnection = temp;
			}
		}

		/// <summary>
		/// Closes both connections during finalisation. A null or already-closed connection throws,
		/// and that exception is swallowed.
		/// </summary>
		~ADOMediator() 
		{
			try
			{
				this.inputConnection.Close();
			}
			catch(System.Exception) {}
			try
			{
				this.outputConnection.Close();
			}
			catch(System.Exception) {}
		}

		/// <summary>Identify the method in the object.</summary>
		/// <param name="methodName">The name of the method.</param>
		/// <param name="noParams">The number of parameters the method should have equal or less.</param>
		/// <returns>The method description if found or null if not found.</returns>
		private System.Reflection.MethodInfo identifySpecialMethod(System.String methodName, System.Int32 noParams) 
		{
			System.Int32 i = sortedMethods.Length;

			// Walks from the end of the array, where the fewest parameters are, so the first name
			// match within the limit has the fewest parameters.
			while((i = i - 1) >= 0) 
			{
				System.Reflection.MethodInfo mi = sortedMethods[i];

				if (mi.Name.Equals(methodName))
					if (mi.GetParameters().Length <= noParams) 
					{
						System.Reflection.ParameterInfo[] methodParameters = sortedMethods[i].GetParameters();
						bool foundArray = false;

						foreach(System.Reflection.ParameterInfo param in methodParameters) 
						{
							System.Type paramType = param.ParameterType;
							// Looks for exactly one jagged-array parameter. A second one clears
							// the flag, so such a method falls through to the plain search below.
							if (paramType.IsArray && paramType.GetElementType().IsArray && !paramType.GetElementType().GetElementType().IsArray) 
							{
								if (foundArray) 
								{
									foundArray = false;
									break;
								}
								else foundArray = true;
							}
						}
						if (foundArray) 
						{
							return mi;
						}
					}
					else break;
			}

			// Takes the first match in descending order, which is the overload with the most
			// parameters that fits within the column count.
			foreach(System.Reflection.MethodInfo mi in sortedMethods)
				if (mi.Name.Equals(methodName) && mi.GetParameters().Length <= noParams)
					return mi;

			return null;
		}
		
		/// <summary>Identify the method in the object.</summary>
		/// <param name="methodName">The name of the method.</param>
		/// <param name="noParams">The number of parameters the method should have equal or less.</param>
		/// <returns>The method description if found or null if not found.</returns>
		private System.Reflection.MethodInfo identifyMethod(System.String methodName, System.Int32 noParams) 
		{
			// The methods are sorted by descending parameter count, so this returns the overload
			// with the most parameters that does not exceed noParams.
			foreach(System.Reflection.MethodInfo mi in sortedMethods)
				if (mi.Name.Equals(methodName) && mi.GetParameters().Length <= noParams) 
					return mi;

			return null;
		}

		/// <summary>Get the methods sorted according to parameter length.</summary>
		/// <returns>An array with methods sorted by parameter length.</returns>
		private System.Reflection.MethodInfo[] getSortedMethods() 
		{
			// Lists the public methods of the runtime type, including inherited ones such as those
			// from System.Object.
			System.Reflection.MethodInfo[] methods = reference.GetType().GetMethods();
			System.Array.Sort(methods, new MethodComparer());
			return methods;
		}

		/// <summary>Sets the database param type according to the type of the value.</summary>
		/// <param name="param">An initialised IDbDataParameter</param>
		/// <returns>The same IDbDataParameter with their type set, if type is a valid one.</returns>
		private static System.Data.IDbDataParameter SetCorrespondingDbType(System.Data.IDbDataParameter param) 
		{
			// Value must be set and non-null before this call, or GetType throws.
			param.DbType = getDbTypeByType(param.Value.GetType());
			// For strings, Size is set to the current length.
			if (param.DbType == DbType.String) param.Size = ((System.String) param.Value).Length;

			return param;
		}

		/// <summary>Invokes a single row method with more than one parameters.</summary>
		/// <param name="methodName">The name of the method to be invoked.</param>
		/// <param name="inputQuery">The query upon which the method operates.</param>
		/// <returns>The value returned by the method.</returns>
		public System.Object OneSelect(System.String methodName, System.String inputQuery)
		{
			System.Data.IDataReader reader = null;

			try 
			{
				IDbCommand inCommand = inputConnection.CreateCommand();
				//Set the SQL text in the input and output commands.
				inCommand.CommandText = inputQuery;

				//Retrieve the number of columns returned by the query.
				reader = inCommand.ExecuteReader();
				int paramLength = reader.FieldCount;

				//Identify the method in the object.
				System.Reflection.MethodInfo method = identifySpecialMethod(methodName, paramLength);
				// The method needs at most as many parameters as the query has columns. A jagged
				// parameter absorbs the extra columns.
				if (method != null) {
					//Check the method parameters
					System.Reflection.ParameterInfo[] arguments = method.GetParameters();
					System.Type[] paramTypes = new System.Type[arguments.Length];
					for (int i = 0; i < arguments.Length; paramTypes[i] = arguments[i].ParameterType, i++);

					//Check if there are rows returned.
					int methodParamLength = paramTypes.Length;
					// An empty result set is an error here, not an empty result.
					if (reader.Read()) {
						int arrayIndex = -1;
						int arrayColumnPositionOffset = -1;
						System.Type arrayType = null;
						//Initialise the columnId array
						int[] columnIds = new int[methodParamLength];
						ArrayList arrayParameters = new ArrayList();
						int readerParameter = 0;
						int readerColumnIndex = 0;
						// Maps each method parameter to its first reader column. One-dimensional
						// array parameters collect one value per row, and scalar parameters take
						// their value from the first row only.
						while(readerParameter < methodParamLength) {
							columnIds[readerParameter] = readerColumnIndex;
							if (paramTypes[readerParameter].IsArray) 
							{
								if (paramTypes[readerParameter].GetElementType().IsArray) 
								{
									if (paramTypes[readerParameter].GetElementType().GetElementType().IsArray) throw new ADOMediatorException("Parameter no. " + (readerParameter+1) + " is an array of three or more dimensions. This method will only work for methods with up to two-dimension array parameters.");
									else if (arrayIndex < 0) 
									{
										arrayIndex = readerParameter;
										// Only the first two-dimensional parameter is expanded: it
										// takes the columns the query returns beyond the method's
										// parameter count, so later parameters shift right by that
										// surplus.
										readerColumnIndex += paramLength - methodParamLength;
										// Width of the jagged array in columns. Example: a query
										// with 6 columns and a method with 4 parameters gives 6 -
										// 4 + 1 = 3 columns for that parameter.
										arrayColumnPositionOffset = paramLength - methodParamLength + 1;
										arrayType = paramTypes[readerParameter].GetElementType().GetElementType();
									}
									else throw new ADOMediatorException("This method cannot handle methods with more than one two-dimensional array parameters. Parameters no. " + (arrayIndex+1) + " and " + (readerParameter+1) + " are both two-dimensional arrays.");
								}
								else arrayParameters.Add(readerParameter);
							}
							++readerParameter;
							++readerColumnIndex;
						}
						int[] arrayParams = (int[]) arrayParameters.ToArray(typeof(int));

						//Initialise parameters.
						Object[] parameters = new Object[methodParamLength];
						foreach(int paramIndex in arrayParams) parameters[paramIndex] = new ArrayList();
						if (arrayIndex >= 0) {
							Array tempArray = System.Array.CreateInstance(typeof(ArrayList), arrayColumnPositionOffset);
							int indexer = arrayColumnPositionOffset;
							while((--indexer) >= 0) tempArray.SetValue(new ArrayList(), indexer);
							parameters[arrayIndex] = tempArray;
						}

						//Read the first row.
						for (int c = 0; c < methodParamLength; c++) {
							int colIndex = columnIds[c];
							if (paramTypes[c].IsArray)
							{
								if (c == arrayIndex) 
								{
									for(int i = 0; i < arrayColumnPositionOffset; i++) ((ArrayList) ((Array) parameters[c]).GetValue(i)).Add(getByType(reader, colIndex + i, arrayType));
								}
								else ((ArrayList) parameters[c]).Add(getByType(reader, colIndex, paramTypes[c].GetElementType()));

							}
							else parameters[c] = getByType(reader, colIndex, paramTypes[c]);
						}

						//Read the rest rows.
						while(reader.Read()) {
							// True when there is no two-dimensional parameter, so nothing is left
							// to read for it on this row.
							bool parsedArrayParameter = (arrayIndex < 0);
							foreach(int c in arrayParams) 
							{
								int colIndex = columnIds[c];
								// Array parameters are filled in parameter order. The
								// two-dimensional parameter is read just before the first
								// one-dimensional array parameter that follows it.
								if (!parsedArrayParameter && arrayIndex < c) 
								{
									for(int i = 0; i < arrayColumnPositionOffset; i++) ((ArrayList) ((Array) parameters[arrayIndex]).GetValue(i)).Add(getByType(reader, columnIds[arrayIndex] + i, arrayType));
									parsedArrayParameter = true;
								}

								((ArrayList) parameters[c]).Add(getByType(reader, colIndex, paramTypes[c].GetElementType()));
							}

							// Reached when the two-dimensional parameter comes after every
							// one-dimensional array parameter, or when there are none of them.
							if (!parsedArrayParameter) 
							{
								int colIndex = columnIds[arrayIndex];
								for(int i = 0; i < arrayColumnPositionOffset; i++) ((ArrayList) ((Array) parameters[arrayIndex]).GetValue(i)).Add(getByType(reader, colIndex + i, arrayType));
								parsedArrayParameter = true;
							}
						}

						//Convert array lists back to arrays.
						foreach(int c in arrayParams) 
						{
							ArrayList list = (ArrayList) parameters[c];
							Array array = list.ToArray(paramTypes[c].GetElementType());
							parameters[c] = array;
						}
						if (arrayIndex >= 0) 
						{
							// The outer array holds one inner array per column, in column order,
							// and each inner array has one element per row.
							Array array = Array.CreateInstance(paramTypes[arrayIndex].GetElementType(), arrayColumnPositionOffset);
							for(int i = 0; i < arrayColumnPositionOffset; i++) 
							{
								ArrayList list = (ArrayList) ((Array) parameters[arrayIndex]).GetValue(i);
								System.Object insert = list.ToArray(paramTypes[arrayIndex].GetElementType().GetElementType());
								array.SetValue(insert, i);
							}
							parameters[arrayIndex] = array;
						}

						//Invoke the method.
						System.Object methodResult = null;
						try
						{
							methodResult = method.Invoke(this.reference, parameters);
						}
						catch(System.Exception e) 
						{
							throw new ADOMediatorException("Method " + methodName + " threw the following exception: " + e);
						}
						return methodResult;
					}
					else throw new ADOMediatorException("The select statement did not return any entries.");
				}
				else throw new ADOMediatorException("Method " + methodName + " with " + paramLength + " or less than " + paramLength + " parameters could not be found.");
			}
			finally 
			{
				// The reader is null if CreateCommand or ExecuteReader threw. Any error while
				// closing is swallowed so the original exception is kept.
				try 
				{
					reader.Close();
				}
				catch {}
			}
		}
		/// <summary>Invokes a single row method with more than one parameters. The result is
		/// then stored in the output connection.</summary>
		/// <param name="methodName">The name of the method to be invoked.</param>
		/// <param name="inputQuery">The query upon which the method operates.</param>
		/// <param name="outputQuery">The query which should write the result of the method into the output database.</param>
		/// <param name="resultParameters">The parameters identifing in which the values returned by the input query method should be linked to.</param>
		/// <param name="storedProcedure">Declares whether the output query is a stored procedure or a regular SQL query.</param>
		public void OneSelect(System.String methodName, System.String inputQuery, System.String outputQuery, System.Object resultParameters, System.Boolean storedProcedure)
		{
			System.Data.IDataReader reader = null;

			try 
			{
				IDbCommand inCommand = inputConnection.CreateCommand();
				//Set the SQL text in the input and output commands.
				inCommand.CommandText = inputQuery;
				inCommand.CommandType = CommandType.Text;

				//Retrieve the number of columns returned by the query.
				reader = inCommand.ExecuteReader();
				int paramLength = reader.FieldCount;

				//Identify the method in the object.
				System.Reflection.MethodInfo method = identifySpecialMethod(methodName, paramLength);
				if (method != null) {
					System.String[] resultParams = null;
					//Setup the output parameters.
					if (resultParameters.GetType().Equals(typeof(System.String))) resultParams = new System.String[] { (System.String) resultParameters };
					else if (resultParameters.GetType().Equals(typeof(System.String[]))) resultParams = (System.String[]) resultParameters;
					else throw new ADOMediatorException("Result Parameters should either be defined as one String or an array of String values.");

					//Number of result parameters.
					int resultLength = resultParams.Length;

					//Create update command.
					IDbCommand outCommand = outputConnection.CreateCommand();
					outCommand.CommandText = outputQuery;

					//Identify command parameter type.
					if (storedProcedure) outCommand.CommandType = CommandType.StoredProcedure;

					//Check the method parameters
					System.Reflection.ParameterInfo[] arguments = method.GetParameters();
					System.Type[] paramTypes = new System.Type[arguments.Length];
					for (int i = 0; i < arguments.Length; paramTypes[i] = arguments[i].ParameterType, i++);

					//Check if there are rows returned.
					int methodParamLength = paramTypes.Length;
					if (reader.Read()) {
						int arrayIndex = -1;
						int arrayColumnPositionOffset = -1;
						System.Type arrayType = null;
						//Initialise the columnId array
						int[] columnIds = new int[methodParamLength];
						ArrayList arrayParameters = new ArrayList();
						int readerParameter = 0;
						int readerColumnIndex = 0;
						while(readerParameter < methodParamLength) {
							columnIds[readerParameter] = readerColumnIndex;
							if (paramTypes[readerParameter].IsArray) 
							{
								if (paramTypes[readerParameter].GetElementType().IsArray) 
								{
									if (paramTypes[readerParameter].GetElementType().GetElementType().IsArray) throw new ADOMediatorException("Parameter no. " + (readerParameter+1) + " is an array of three or more dimensions. This method will only work for methods with up to two-dimension array parameters.");
									else if (arrayIndex < 0) 
									{
										arrayIndex = readerParameter;
										readerColumnIndex += paramLength - methodParamLength;
										arrayColumnPositionOffset = paramLength - methodParamLength + 1;
										arrayType = paramTypes[readerParameter].GetElementType().GetElementType();
									}
									else throw new ADOMediatorException("This method cannot handle methods with more than one two-dimensional array parameters. Parameters no. " + (arrayIndex+1) + " and " + (readerParameter+1) + " are both two-dimensional arrays.");
								}
								else arrayParameters.Add(readerParameter);
							}
							++readerParameter;
							++readerColumnIndex;
						}
						int[] arrayParams = (int[]) arrayParameters.ToArray(typeof(int));

						//Initialise parameters.
						Object[] parameters = new Object[methodParamLength];
						foreach(int paramIndex in arrayParams) parameters[paramIndex] = new ArrayList();
						if (arrayIndex >= 0) {
							Array tempArray = System.Array.CreateInstance(typeof(ArrayList), arrayColumnPositionOffset);
							int indexer = arrayColumnPositionOffset;
							while((--indexer) >= 0) tempArray.SetValue(new ArrayList(), indexer);
							parameters[arrayIndex] = tempArray;
						}

						//Read the first row.
						for (int c = 0; c < methodParamLength; c++) {
							int colIndex = columnIds[c];
							if (paramTypes[c].IsArray)
							{
								if (c == arrayIndex) 
								{
									for(int i = 0; i < arrayColumnPositionOffset; i++) ((ArrayList) ((Array) parameters[c]).GetValue(i)).Add(getByType(reader, colIndex + i, arrayType));
								}
								else ((ArrayList) parameters[c]).Add(getByType(reader, colIndex, paramTypes[c].GetElementType()));

							}
							else parameters[c] = getByType(reader, colIndex, paramTypes[c]);
						}

						//Read the rest rows.
						while(reader.Read()) {
							bool parsedArrayParameter = (arrayIndex < 0);
							foreach(int c in arrayParams) 
							{
								int colIndex = columnIds[c];
								if (!parsedArrayParameter && arrayIndex < c) 
								{
									for(int i = 0; i < arrayColumnPositionOffset; i++) ((ArrayList) ((Array) parameters[arrayIndex]).GetValue(i)).Add(getByType(reader, columnIds[arrayIndex] + i, arrayType));
									parsedArrayParameter = true;
								}

								((ArrayList) parameters[c]).Add(getByType(reader, colIndex, paramTypes[c].GetElementType()));
							}

							if (!parsedArrayParameter) 
							{
								int colIndex = columnIds[arrayIndex];
								for(int i = 0; i < arrayColumnPositionOffset; i++) ((ArrayList) ((Array) parameters[arrayIndex]).GetValue(i)).Add(getByType(reader, colIndex + i, arrayType));
								parsedArrayParameter = true;
							}
						}

						//Convert array lists back to arrays.
						foreach(int c in arrayParams) 
						{
							ArrayList list = (ArrayList) parameters[c];
							Array array = list.ToArray(paramTypes[c].GetElementType());
							parameters[c] = array;
						}
						if (arrayIndex >= 0) 
						{
							Array array = Array.CreateInstance(paramTypes[arrayIndex].GetElementType(), arrayColumnPositionOffset);
							for(int i = 0; i < arrayColumnPositionOffset; i++) 
							{
								ArrayList list = (ArrayList) ((Array) parameters[arrayIndex]).GetValue(i);
								System.Object insert = list.ToArray(paramTypes[arrayIndex].GetElementType().GetElementType());
								array.SetValue(insert, i);
							}
							parameters[arrayIndex] = array;
						}

						//Invoke the method.
						System.Object methodResult = null;
						try
						{
							methodResult = method.Invoke(this.reference, parameters);
						}
						catch(System.Exception e) 
						{
							throw new ADOMediatorException("Method " + methodName + " threw the following exception: " + e);
						}
						// Row index 1 makes the helper create, prepare and run the command exactly
						// once.
						setOutputParametersAndRun(outCommand, resultParams, resultLength, methodResult, 1);
					}
					else throw new ADOMediatorException("The select statement did not return any entries.");
				}
				else throw new ADOMediatorException("Method " + methodName + " with " + paramLength + " or less than " + paramLength + " parameters could not be found.");
			}
			finally 
			{
				try 
				{
					reader.Close();
				}
				catch {}
			}
		}

		/// <summary>Invokes a multiple-row method with zero or more parameters and stores the result in the output database.</summary>
		/// <param name="methodName">The name of the method to be invoked.</param>
		/// <param name="inputQuery">The query upon which the method operates.</param>
		/// <param name="outputQuery">The query which should write the result of the method into the output database.</param>
		/// <param name="resultParameters">The parameters identifing in which the values returned by the method should be linked to.</param>
		/// <param name="storedProcedure">Declares whether the output query is a stored procedure or a regular SQL query.</param>
		public void SelectAndUpdate(System.String methodName, System.String inputQuery, System.String outputQuery, System.Object resultParameters, System.Boolean storedProcedure)
		{
			System.Data.IDataReader reader = null;

			try 
			{
				IDbCommand inCommand = inputConnection.CreateCommand();
				//Set the SQL text in the input and output commands.
				inCommand.CommandText = inputQuery;

				//Retrieve the number of columns returned by the query.
				reader = inCommand.ExecuteReader();
				int paramLength = reader.FieldCount;

				//Identify the method in the object.
				System.Reflection.MethodInfo method = identifyMethod(methodName, paramLength);
				if (method != null) {
					System.String[] resultParams = null;
					//Setup the output parameters.
					if (resultParameters.GetType().Equals(typeof(System.String))) resultParams = new System.String[] { (System.String) resultParameters };
					else if (resultParameters.GetType().Equals(typeof(System.String[]))) resultParams = (System.String[]) resultParameters;
					else throw new ADOMediatorException("Result Parameters should either be defined as one String or an array of String values.");

					//Number of result parameters.
					int resultLength = resultParams.Length;

					//Create update command.
					IDbCommand outCommand = outputConnection.CreateCommand();
					outCommand.CommandText = outputQuery;

					//Identify command parameter type.
					if (storedProcedure) outCommand.CommandType = CommandType.StoredProcedure;

					//Check the method parameters
					System.Reflection.ParameterInfo[] arguments = method.GetParameters();
					System.Type[] paramTypes = new System.Type[arguments.Length];
					for (int i = 0; i < arguments.Length; paramTypes[i] = arguments[i].ParameterType, i++);

					int methodParamLength = paramTypes.Length;
					int readerRows = 0;
					while(reader.Read()) {
						//Read the input data to be sent to the specific method
						Object[] parameters = new Object[methodParamLength];
						Object value = null;
						for (int c = 0; c < methodParamLength; c++) {
							// Columns map to parameters by position starting at 0. Any extra query
							// columns are ignored.
							parameters[c] = getByType(reader, c, paramTypes[c]);
						}
						//Invoke the method.
						readerRows++;
						try
						{
							value = method.Invoke(this.reference, parameters);
						}
						catch(System.Exception e) 
						{
							throw new ADOMediatorException("Method " + methodName + " failed while invoking row " + readerRows + ". Nested exception is: " + e);
						}

						//Setup the output command.
						setOutputParametersAndRun(outCommand, resultParams, resultLength, value, readerRows);
					}
				}
				else throw new ADOMediatorException("Method " + methodName + " with " + paramLength + " or less than " + paramLength + " parameters could not be found.");
			}
			finally 
			{
				try 
				{
					reader.Close();
				}
				catch {}
			}
		}

		/// <summary>Invokes a multiple-row additional method with zero or more parameters and stores
		/// the result in the output database. This method reads all rows with the same
		/// input query and calculates additional output values.</summary>
		/// <param name="methodName">The name of the method to be invoked.</param>
		/// <param name="inputQuery">The query upon which the method operates.</param>
		/// <param name="outputQuery">The query which should write the result of the method into the output database.</param>
		/// <param name="resultParameters">The parameters identifing in which the values returned by the method should be linked to.</param>
		/// <param name="inputOutputPairs">Input output pair array with additional values.</param>
		/// <param name="storedProcedure">Declares whether the output query is a stored procedure or a regular SQL query.</param>
		public void SelectAndUpdate(System.String methodName, System.String inputQuery, System.String outputQuery, System.Object resultParameters, System.Object[][] inputOutputPairs, System.Boolean storedProcedure)
		{
			//Create the input command and execute it.
			IDbCommand inCommand = inputConnection.CreateCommand();
			inCommand.CommandText = inputQuery;
			IDataReader reader = inCommand.ExecuteReader();
			try
			{
				//Retrieve the number of columns returned by the query.
				int noCols = reader.FieldCount;
				String[] colNames = new String[noCols];
				for(int i = 0; i < noCols; i++) colNames[i] = reader.GetName(i);

				ArrayList allIndexArrayList = new ArrayList();
				for(int i = 0; i < noCols; i++) allIndexArrayList.Add(i);
				for(int pairIndex = 0; pairIndex < inputOutputPairs.Length; pairIndex++) 
				{
					Object colOrIndex = inputOutputPairs[pairIndex][1];
					int columnIndex = -1;
					try 
					{
						// An entry can give either a column index or a column name. A name that cannot
						// be converted is resolved to its index and written back into the pair.
						columnIndex = Convert.ToInt32(colOrIndex);
					} 
					catch(System.Exception) 
					{
						// A name that is not found gives -1 and is rejected by the range check below.
						// A non-string that cannot be converted keeps -1 and is rejected the same way.
						if (colOrIndex.GetType().Equals(typeof(System.String))) 
						{
							columnIndex = System.Array.IndexOf(colNames, colOrIndex);
							inputOutputPairs[pairIndex][1] = columnIndex;
						}
					}
					// Removes the column by value. The remaining columns, in order, become the
					// method's arguments.
					if (columnIndex >= 0 && columnIndex < noCols)
						allIndexArrayList.Remove(columnIndex);
					else throw new ADOMediatorException("Column " + colOrIndex + " is not returned by the input query.");
				}
				int remCols = allIndexArrayList.Count;
				int[] colIndArray = (int[]) allIndexArrayList.ToArray(typeof(int));

				//Identify the method in the object.
				System.Reflection.MethodInfo method = identifyMethod(methodName, remCols);
				if (method != null) {
					String[] resultParams = null;
					int[] resultColumns = null;
					//Setup the output parameters.
					if (resultParameters.GetType().Equals(typeof(System.String))) resultParams = new System.String[] { (System.String) resultParameters };
					else if (resultParameters.GetType().Equals(typeof(System.String[]))) resultParams = (System.String[]) resultParameters;
					else if (resultParameters.GetType().Equals(typeof(System.Int32))) resultColumns = new System.Int32[] { (System.Int32) resultParameters };
					else if (resultParameters.GetType().Equals(typeof(System.Int32[]))) resultColumns = (System.Int32[]) resultParameters;
					else throw new ADOMediatorException("Result Parameters should either be defined as an array of String values or integer values.");

					int[] argsColArray = null;
					IDbDataParameter[] argsParArray = null;
					int noArgs = 0;
					if (resultColumns != null) 
					{
						argsColArray = new int[resultColumns.Length + inputOutputPairs.Length];
						argsParArray = new IDbDataParameter[resultColumns.Length + inputOutputPairs.Length];
						resultParams = new String[resultColumns.Length];
						for(int i = 0; i < resultColumns.Length; i++) resultParams[i] = INDEXED_NAMED_PARAM_PREFIX + i;
					}
					//Number of result parameters.
					int resultLength = resultParams.Length;
					//Create update command.
					IDbCommand outCommand = outputConnection.CreateCommand();
					outCommand.CommandText = outputQuery;

					//Identify command parameter type.
					if (storedProcedure) outCommand.CommandType = CommandType.StoredProcedure;

					//Check the method parameters
					System.Reflection.ParameterInfo[] arguments = method.GetParameters();
					System.Type[] paramTypes = new System.Type[arguments.Length];
					for (int i = 0; i < arguments.Length; paramTypes[i] = arguments[i].ParameterType, i++);
					// The arguments come from the non-pair columns by position.
					remCols = paramTypes.Length;

					int readerRows = 0;
					while(reader.Read()) {
						//Read the input data to be sent to the specific method
						Object[] parameters = new Object[remCols];
						Object value = null;
						for (int c = 0; c < remCols; c++) {
							parameters[c] = getByType(reader, colIndArray[c], paramTypes[c]);
						}
						//Invoke the method.
						readerRows++;
						try
						{
							value = method.Invoke(this.reference, parameters);
						}
						catch(System.Exception e) 
						{
							throw new ADOMediatorException("Method " + methodName + " failed while invoking row " + readerRows + ". Nested exception is: " + e);
						}

						// The first row builds the parameter collection. In indexed mode the
						// parameters are collected first and added after sorting.
						if (readerRows == 1) 
						{
							for(int i = 0; i < resultLength; i++) 
							{
								IDbDataParameter idp = outCommand.CreateParameter();
								idp.Direction = ParameterDirection.Input;
								idp.ParameterName = resultParams[i];
								if (argsParArray == null) outCommand.Parameters.Add(idp);
								else 
								{
									argsColArray[noArgs] = resultColumns[i];
									argsParArray[noArgs++] = idp;
								}
							}
							for(int i = 0; i < inputOutputPairs.Length; i++) 
							{
								IDbDataParameter idp = outCommand.CreateParameter();
								idp.Direction = ParameterDirection.Input;
								if (argsParArray == null) 
								{
									idp.ParameterName = (System.String) inputOutputPairs[i][0];
									outCommand.Parameters.Add(idp);
								}
								else 
								{
									try 
									{
										// In indexed mode every pair's first element must be an Int32
										// position. That position is then replaced by the generated
										// parameter name for later rows.
										argsColArray[noArgs] = (System.Int32) inputOutputPairs[i][0];
									}
									catch(System.InvalidCastException)
									{
										throw new ADOMediatorException("Named parameters cannot be used together with indexed parameters in the inputOutputPairs array.");
									}
									idp.ParameterName = INDEXED_NAMED_PARAM_PREFIX + noArgs;
									argsParArray[noArgs++] = idp;
									inputOutputPairs[i][0] = idp.ParameterName;
								}
							}
							if (argsParArray != null) 
							{
								// Sorts the parameters by their target position so that positional
								// providers receive them in column order.
								Array.Sort(argsColArray, argsParArray);
								for(int i = 0; i < noArgs; i++) outCommand.Parameters.Add(argsParArray[i]);
							}
						}
						if (value == null) 
						{
							for(int i = 0; i < resultLength; i++) setParamValueAndType((IDbDataParameter) outCommand.Parameters[resultParams[i]], DBNull.Value);
						}
						else if (resultLength > 1) 
						{
							if (value.GetType().IsArray) 
							{
								System.Array arrayResult = (System.Array) value;
								if (arrayResult.GetType().GetElementType().IsArray) throw new ADOMediatorException("Method returned an array of two or more dimensions. Only non-array and one-dimensional array values are supported");
								else if (arrayResult.Length >= resultLength) 
								{
									for(int c = 0; c < resultLength; c++) setParamValueAndType((IDbDataParameter) outCommand.Parameters[resultParams[c]], arrayResult.GetValue(c));
								}
								else throw new ADOMediatorException("Result of method " + methodName + " incompatible with output query on row " + readerRows + " (array length and number of parameters do not match: " + arrayResult.Length + "<" + resultLength + ")");
							}
							else throw new ADOMediatorException("More than one named parameters in the output query, but method " + methodName + " did not return an array on row " + readerRows + ".");
						}
						else if (resultLength == 1) 
						{
							setParamValueAndType((IDbDataParameter) outCommand.Parameters[resultParams[0]], value);
						}
						else throw new ADOMediatorException("Result named parameters not specified. Please specify at least one output query IN parameter where to place the result.");
						// The pair's second element was normalised to an int above, so the unboxing
						// cast works for both name and index inputs.
						for(int i = 0; i < inputOutputPairs.Length; i++) 
						{
							((IDbDataParameter) outCommand.Parameters[(System.String)inputOutputPairs[i][0]]).Value = reader.GetValue((System.Int32)inputOutputPairs[i][1]);
						}

						if (readerRows == 1) 
						{
							// Prepared once, after every parameter has been added.
							outCommand.Prepare();
						}
						outCommand.ExecuteNonQuery();
					}
				}
				else throw new ADOMediatorException("Method " + methodName + " with " + noCols + " or less than " + noCols + " parameters could not be found.");
			}
			finally
			{
				// Closed on success and on any exception, so the input connection is left free.
				try
				{
					reader.Close();
				}
				catch {}
			}
		}

		/// <summary>Invokes a multiple-row method with zero or more parameters and returns the result.</summary>
		/// <param name="methodName">The name of the method to be invoked.</param>
		/// <param name="inputQuery">The query upon which the method operates.</param>
		/// <returns>An array of values returned by the method.</returns>
		public System.Object[] Select(System.String methodName, System.String inputQuery)
		{
			IDataReader reader = null;

			try
			{
				IDbCommand inCommand = inputConnection.CreateCommand();
				//Set the SQL text in the input and output commands.
				inCommand.CommandText = inputQuery;

				//Retrieve the number of columns returned by the query.
				reader = inCommand.ExecuteReader();
				int paramLength = reader.FieldCount;

				//Identify the method in the object.
				System.Reflection.MethodInfo method = identifyMethod(methodName, paramLength);
				if (method != null) 
				{
					ArrayList arrayList = new ArrayList();
					//Check the method parameters
					System.Reflection.ParameterInfo[] arguments = method.GetParameters();
					System.Type[] paramTypes = new System.Type[arguments.Length];
					for (int i = 0; i < arguments.Length; paramTypes[i] = arguments[i].ParameterType, i++);

					int methodParamLength = paramTypes.Length;
					int readerRows = 0;
					// Each row calls the method once, and each result is added to the output in row
					// order. An empty query gives an empty array.
					while(reader.Read()) 
					{
						Object[] parameters = new Object[methodParamLength];
						Object value = null;
						for (int c = 0; c < methodParamLength; c++) {
							parameters[c] = getByType(reader, c, paramTypes[c]);
						}
						//Invoke the method.
						readerRows++;
						try
						{
							value = method.Invoke(this.reference, parameters);
						}
						catch(System.Exception e) 
						{
							throw new ADOMediatorException("Method " + methodName + " failed while invoking row " + readerRows + ". Nested exception is: " + e);
						}
						arrayList.Add(value);
					}
					return arrayList.ToArray();
				}
				else throw new ADOMediatorException("Method " + methodName + " with " + paramLength + " or less than " + paramLength + " parameters could not be found.");
			}
			finally
			{
				// Closed on success and on any exception, so the input connection is left free.
				try
				{
					reader.Close();
				}
				catch {}
			}
		}

		/// <summary>Invokes a single-row method with zero or more parameters and stores the result in the
		/// output database.</summary>
		/// <param name="methodName">The name of the method to be invoked.</param>
		/// <param name="inputValues">The values to be parsed to the method.</param>
		/// <param name="outputQuery">The query which should write the result of the method into the output database.</param>
		/// <param name="resultParameters">The parameters identifing in which the values returned by the input query method should be linked to.</param>
		/// <param name="storedProcedure">Declares whether the output query is a stored procedure or a regular SQL query.</param>
		public void Update(System.String methodName, System.Object[] inputValues, System.String outputQuery, System.Object resultParameters, System.Boolean storedProcedure)
		{
			//Initialise the number of parameters.
			if (inputValues == null) inputValues = new System.Object[0];
			// The method is chosen by the number of input values. Surplus values are ignored.
			int paramLength = inputValues.Length;

			//Identify the method in the object.
			System.Reflection.MethodInfo method = identifyMethod(methodName, paramLength);
			if (method != null) 
			{
				System.String[] resultParams = null;
				//Setup the output parameters.
				if (resultParameters.GetType().Equals(typeof(System.String))) resultParams = new System.String[] { (System.String) resultParameters };
				else if (resultParameters.GetType().Equals(typeof(System.String[]))) resultParams = (System.String[]) resultParameters;
				else throw new ADOMediatorException("Result Parameters should either be defined as a String or an array of String values.");

				//Number of result parameters.
				int resultLength = resultParams.Length;

				//Create update command.
				System.Data.IDbCommand outCommand = outputConnection.CreateCommand();
				outCommand.CommandText = outputQuery;

				//Identify command parameter type.
				if (storedProcedure) outCommand.CommandType = CommandType.StoredProcedure;

				//Check the method parameters.
				System.Reflection.ParameterInfo[] arguments = method.GetParameters();
				int methodParamLength = arguments.Length;

				//Read the input data to be sent to the specific method.
				Object[] parameters = new Object[methodParamLength];
				Object value = null;
				for (int c = 0; c < methodParamLength; c++) {
					parameters[c] = inputValues[c];
				}

				//Invoke the method.
				try
				{
					value = method.Invoke(this.reference, parameters);
				}
				catch(System.Exception e) 
				{
					throw new ADOMediatorException("Method " + methodName + " failed while invoking the input values. Nested exception is: " + e);
				}

				//Setup the output command.
				setOutputParametersAndRun(outCommand, resultParams, resultLength, value, 1);
			}
			else throw new ADOMediatorException("Method " + methodName + " with " + paramLength + " or less than " + paramLength + " parameters could not be found.");
		}

		/// <summary>Gets the equivalent database type according to the type specified.</summary>
		/// <param name="type">The type to find the equivalent database type to.</param>
		/// <returns>An equivalent DbType object to the parsed type.</returns>
		private static DbType getDbTypeByType(System.Type type) 
		{
			DbType idt = DbType.Object;
			if (type == typeof(System.Boolean)) idt = DbType.Boolean;
			else if (type == typeof(System.Byte)) idt = DbType.Byte;
			else if (type == typeof(System.Char)) idt = DbType.Int16;
			else if (type == typeof(System.Int16)) idt = DbType.Int16;
			else if (type == typeof(System.Int32)) idt = DbType.Int32;
			else if (type == typeof(System.Int64)) idt = DbType.Int64;
			else if (type == typeof(System.Guid)) idt = DbType.Guid;
			else if (type == typeof(System.Single)) idt = DbType.Single;
			else if (type == typeof(System.Double)) idt = DbType.Double;
			else if (type == typeof(System.Decimal)) idt = DbType.Decimal;
			else if (type == typeof(System.String)) idt = DbType.String;
			else if (typeof(System.DateTime).IsAssignableFrom(type) ) idt = DbType.DateTime;
			else idt = DbType.Object;

			return idt;
		}

		/// <summary>Sets the corresponding parameter type and values.</summary>
		/// <param name="param">A IDbDataParameter parameter to set the value type also, if applicable.</param>
		/// <param name="o">The object to parse the type and value to the parameter.</param>
		private static void setParamValueAndType(System.Data.IDbDataParameter param, System.Object o) 
		{
			// o must not be null. Null results are passed in as DBNull.Value, which maps to
			// DbType.Object.
			param.DbType = getDbTypeByType(o.GetType());
			param.Value = o;
		}

		/// <summary>Gets the object from the data reader in the corresponding type according to
		/// the type specified.</summary>
		/// <param name="reader">The data reader to read from.</param>
		/// <param name="columnIndex">The column index of the value.</param>
		/// <param name="type">The type to convert the value to.</param>
		/// <returns>An converted object from the type specified.</returns>
		private System.Object getByType(System.Data.IDataReader reader, System.Int32 columnIndex, System.Type type) 
		{
			// A DBNull value makes the Convert calls throw for numeric types. The string case
			// gives an empty string.
			System.Object value = reader.GetValue(columnIndex);
			if (type == typeof(System.Boolean)) return Convert.ToBoolean(value);
			else if (type == typeof(System.Byte)) return Convert.ToByte(value);
			else if (type == typeof(System.Char)) return Convert.ToChar(value);
			else if (type == typeof(System.Int16)) return Convert.ToInt16(value);
			else if (type == typeof(System.Int32)) return Convert.ToInt32(value);
			else if (type == typeof(System.Int64)) return Convert.ToInt64(value);
			else if (type == typeof(System.Guid)) return (System.Guid) value;
			else if (type == typeof(System.Single)) return Convert.ToSingle(value);
			else if (type == typeof(System.Double)) return Convert.ToDouble(value);
			else if (type == typeof(System.Decimal)) return Convert.ToDecimal(value);
			else if (type == typeof(System.String)) return Convert.ToString(value);
			else if (typeof(System.DateTime).IsAssignableFrom(type) ) return Convert.ToDateTime(value);
			
			// Types not listed, such as arrays, get the raw reader value.
			return value;
		}

		/// <summary>Sets the corresponding parameter values and executes the update statement with the input values read from the input query.</summary>
		/// <param name="outputCommand">The output command to set the parameters to.</param>
		/// <param name="resultParams">List of the result parameters and their names.</param>
		/// <param name="noParams">The number of result parameters.</param>
		/// <param name="result">The result object, passed to the update statement.</param>
		/// <param name="rowIndex">The current row index of the input query (for error reporting reasons only).</param>
		private void setOutputParametersAndRun(System.Data.IDbCommand outputCommand, System.String[] resultParams, System.Int32 noParams, System.Object result, System.Int32 rowIndex) 
		{
			// Parameters are created only on the first call. Later rows must reuse the same
			// command with the same names.
			if (rowIndex == 1) 
			{
				for(int i = 0; i < noParams; i++) 
				{
					IDbDataParameter idp = outputCommand.CreateParameter();
					idp.Direction = ParameterDirection.Input;
					idp.ParameterName = resultParams[i];
					outputCommand.Parameters.Add(idp);
				}
			}
			if (result == null) 
			{
				for(int i = 0; i < noParams; i++) setParamValueAndType((IDbDataParameter) outputCommand.Parameters[resultParams[i]], DBNull.Value);
			}
			else if (noParams > 1) 
			{
				// With several parameters the result must be a one-dimensional array with at least
				// that many elements. Extra elements are ignored.
				if (result.GetType().IsArray) 
				{
					System.Array arrayResult = (System.Array) result;
					if (arrayResult.GetType().GetElementType().IsArray) throw new ADOMediatorException("Method returned an array of two or more dimensions. Only non-array and one-dimensional array values are supported");
					else if (arrayResult.Length >= noParams) 
					{
						for(int i = 0; i < noParams; i++) setParamValueAndType((IDbDataParameter) outputCommand.Parameters[resultParams[i]], arrayResult.GetValue(i));
					}
					else throw new ADOMediatorException("Array returned by method has fewer elements than the number of parameters in output statement (" + arrayResult.Length + "<" + noParams + ")");
				}
				else throw new ADOMediatorException("Output query has multiple parameters but method did not return an array");
			}
			else if (noParams == 1) setParamValueAndType((IDbDataParameter) outputCommand.Parameters[resultParams[0]], result);

			// Prepare is called once, after the parameters exist and hold their first values.
			if (rowIndex == 1) outputCommand.Prepare();
			outputCommand.ExecuteNonQuery();
		}
	}
}
