/*
 * Wraps integration types described by attributes so that a host can design them and run them.
 * PellelixObjectType reads a type's marked inputs, outputs, filters, methods and configuration
 * through reflection each time they are asked for. PellelixObjectValidator checks them and
 * collects every error before throwing once. PellelixObject drives both phases: Design declares
 * filters, inputs and outputs on an IPellelixDesigner, and Execute creates the instance on demand,
 * copies configuration and inputs from the request, runs the marked methods and publishes outputs.
 * PellelixMonitor adds a wait between runs, and the output classes turn each output property into
 * declarations and published values.
 */
using System;
using System.Collections.Generic;

namespace Pellelix.QuickIntegrationKit.Framework.Core
{
	/// <summary>
	/// Input wrapper around one reflected property. QikFramework.MakePellelixInputProperty copies
	/// the attribute values in afterwards, so the constructor only sets defaults.
	/// </summary>
	public class PellelixInputProperty : PellelixBrowseableProperty
	{
		private bool _password;

		private string _defaultValue;

		private bool _optional;

		public bool PasswordProtected
		{
			get
			{
				return _password;
			}
			set
			{
				_password = value;
			}
		}

		public bool Optional
		{
			get
			{
				return _optional;
			}
			set
			{
				_optional = value;
			}
		}

		public string DefaultValue
		{
			get
			{
				return _defaultValue;
			}
			set
			{
				_defaultValue = value;
			}
		}

		public PellelixInputProperty(System.Reflection.PropertyInfo property)
			: base(property)
		{
			// Defaults kept when the property has no input attribute: required, not password
			// protected, and an empty default value.
			_optional = false;
			_password = false;
			_defaultValue = String.Empty;
		}

		/// <summary>
		/// Declares the input on the designer in this order: name and default value, then the
		/// browser style when the builder is a PellelixInputBuilder, then the password and optional
		/// flags, then the option list, each applied only when set.
		/// </summary>
		public void DesignWith(IPellelixDesigner designer)
		{
			IPellelixInput pellelixInput = designer.AddInput(Name).WithDefaultValue(DefaultValue);

			// A browser style can only be applied through the concrete builder. Other
			// IPellelixInput implementations silently skip it.
			if (pellelixInput is PellelixInputBuilder)
			{
				(pellelixInput as PellelixInputBuilder).WithBrowser(_browserStyle);
			}

			if (_password)
			{
				pellelixInput.PasswordProtect();
			}

			if (_optional)
			{
				pellelixInput.NotRequired();
			}

			// WithListBrowser is called only when at least one option exists, so an empty list
			// adds no list browser.
			if (_options.Count > 0)
			{
				pellelixInput.WithListBrowser(_options);
			}
		}

		/// <summary>
		/// Writes the request value only when the request has an input with this Name. A missing
		/// input leaves whatever value the object already holds. The value is converted to
		/// PropertyType by As before SetValue.
		/// </summary>
		public void ExecuteWith(object obj, IPellelixRequest pellelixRequest)
		{
			if (pellelixRequest.Inputs.Contains(Name))
			{
				SetValue(obj, pellelixRequest.Inputs[Name].As(PropertyType));
			}
		}
	}

	/// <summary>
	/// Decorator around PellelixObject that spaces executions by the type's MonitorInterval in
	/// seconds. Design and configuration pass straight through to the wrapped object.
	/// </summary>
	internal class PellelixMonitor : IInternalPellelixObject, IPellelixObject
	{
		private readonly PellelixObject parent;

		private readonly int monitorInterval;

		/// <summary>
		/// Starts at construction time, so the first Execute runs without waiting.
		/// </summary>
		private DateTime nextExecution = DateTime.UtcNow;

		public PellelixMonitor(Object instance, PellelixObjectType objectType)
		{
			// The monitor wraps a PellelixObject, so validation runs here through that constructor
			// and a bad type throws before any interval is read.
			parent = new PellelixObject(instance, objectType);
			// Read once here, so later changes to objectType.MonitorInterval do not affect this
			// monitor.
			monitorInterval = objectType.MonitorInterval;
		}

		public void SetConfiguration(IPellelixRequest request)
		{
			parent.SetConfiguration(request);
		}

		public void Design(IPellelixDesigner designer)
		{
			parent.Design(designer);
		}

		/// <summary>
		/// Blocks the calling thread, polling once a second, until the next slot. Example: with
		/// interval 30, a run ending at time t sets the slot to t+30. A call at t+5 then sleeps
		/// about 25 seconds, and because of the one-second polling it can start up to a second
		/// after t+30. An interval of 0 never waits.
		/// </summary>
		public void Execute(IPellelixRequest request, IPellelixResponse response)
		{
			while (DateTime.UtcNow < nextExecution)
			{
				System.Threading.Thread.Sleep(1000);
			}

			parent.Execute(request, response);
			// Measured from the end of the run, not its start. With interval 30, a run taking 10
			// seconds gives about 40 seconds between starts when calls come back to back.
			nextExecution = DateTime.UtcNow.AddSeconds(monitorInterval);
		}
	}

	/// <summary>
	/// Runs one integration type through design and execution. The instance is either supplied or
	/// created lazily on first use through Instance.
	/// </summary>
	public class PellelixObject : IInternalPellelixObject, IPellelixObject
	{
		private object _pellelixObject;

		private readonly PellelixObjectType _objectType;

		/// <summary>
		/// Creates the object with DomainManager.CreateInstance the first time any step needs it,
		/// then keeps it for later calls.
		/// </summary>
		private object Instance
		{
			get
			{
				if (_pellelixObject == null)
				{
					_pellelixObject = DomainManager.CreateInstance(_objectType.BaseType);
				}

				return _pellelixObject;
			}
		}

		/// <summary>
		/// True only until Instance has been read once, or false from the start when an instance
		/// was given to the constructor. Execute uses it to run configuration and input setup a
		/// single time.
		/// </summary>
		private bool InitializeRequired
		{
			get
			{
				return _pellelixObject == null;
			}
		}

		/// <summary>
		/// Validates at construction, even when instance is null, so an invalid type throws
		/// InvalidServiceException here with all collected errors.
		/// </summary>
		public PellelixObject(object instance, PellelixObjectType objectType)
		{
			_pellelixObject = instance;
			_objectType = objectType;
			Validate();
		}

		/// <summary>
		/// Builds metadata from the type alone: no object attribute is applied (Name stays the
		/// short type name) and no validation runs. MakePellelixObject(Type) and OutputOnlyDesigner
		/// use this to design correlated data types.
		/// </summary>
		public PellelixObject(Type type)
		{
			_objectType = new PellelixObjectType(type);
		}

		/// <summary>
		/// Dynamic declarations come first, so a type's own Design method declares before the
		/// attribute-driven filters, inputs and outputs. For dynamic types this creates the
		/// instance, which makes InitializeRequired false before any Execute.
		/// </summary>
		public void Design(IPellelixDesigner designer)
		{
			GetDynamicDeclarations(designer);

			GetStaticFilterDeclarations(designer);
			GetStaticInputDeclarations(designer);
			GetStaticOutputDeclarations(designer);
		}

		public void Execute(IPellelixRequest request, IPellelixResponse response)
		{
			// Setup runs only on the first Execute of an object created without an instance, and
			// later calls reuse the same property values. Any earlier read of Instance skips this
			// block: for example Design on a dynamic type, or SetConfiguration when a
			// configuration property exists.
			if (InitializeRequired)
			{
				SetConfiguration(request);
				SetInputData(request);
			}

			// Marked methods run after configuration and inputs are set and before outputs are
			// read, so the published outputs reflect what the methods did.
			InvokeMethods();
			GetDynamicOutput(request, response);
			GetOutputData(request, response);
		}

		/// <summary>
		/// Fills only the property marked with the configuration attribute; SetValues receives the
		/// instance and the whole request.
		/// </summary>
		public void SetConfiguration(IPellelixRequest request)
		{
			var configProperty = _objectType.ConfigProperty;

			if (configProperty != null)
			{
				QikFramework.MakePellelixConfigProperty(configProperty).SetValues(Instance, request);
			}
		}

		public void SetInputData(IPellelixRequest pellelixRequest)
		{
			foreach (var inputProperty in _objectType.InputProperties)
			{
				QikFramework.MakePellelixInputProperty(inputProperty).ExecuteWith(Instance, pellelixRequest);
			}
		}

		/// <summary>
		/// A fresh output wrapper is built for each property on every call, so attribute names and
		/// descriptions are reread each time.
		/// </summary>
		public void GetOutputData(IPellelixRequest request, IPellelixResponse response)
		{
			foreach (var outputProperty in _objectType.OutputProperties)
			{
				// Types carrying the data attribute publish into the response as given; all others
				// publish through the response returned by WithFiltering().
				if (_objectType.IsDataClass)
				{
					QikFramework.MakePellelixOutputProperty(outputProperty).Publish(Instance, request, response);
				}
				else
				{
					QikFramework.MakePellelixOutputProperty(outputProperty).Publish(Instance, request, response.WithFiltering());
				}
			}
		}

		/// <summary>
		/// Gathers every problem first and then throws once with all messages, instead of stopping
		/// at the first.
		/// </summary>
		public void Validate()
		{
			PellelixObjectValidator validator = new PellelixObjectValidator();
			validator.ValidateObject(_objectType);
			validator.AssertValid();
		}

		/// <summary>
		/// Calls each marked method with no arguments, in the order Reflect.GetMethodsWithAttribute
		/// returns them, and discards any result.
		/// </summary>
		private void InvokeMethods()
		{
			foreach (var method in _objectType.Methods)
			{
				QikFramework.MakePellelixObjectMethod(method).Invoke(Instance);
			}
		}

		private void GetStaticFilterDeclarations(IPellelixDesigner designer)
		{
			foreach (var filterProperty in _objectType.FilterProperties)
			{
				QikFramework.MakePellelixFilterProperty(filterProperty).DesignWith(designer);
			}
		}

		private void GetStaticInputDeclarations(IPellelixDesigner designer)
		{
			foreach (var inputProperty in _objectType.InputProperties)
			{
				QikFramework.MakePellelixInputProperty(inputProperty).DesignWith(designer);
			}
		}

		private void GetStaticOutputDeclarations(IPellelixDesigner context)
		{
			foreach (var outputProperty in _objectType.OutputProperties)
			{
				QikFramework.MakePellelixOutputProperty(outputProperty).Design(context);
			}
		}

		/// <summary>
		/// Only types implementing the interface named by QikFramework.PellelixObjectInterface get
		/// this step. The method is looked up by the name "Design" and called with the designer,
		/// which creates the instance if needed.
		/// </summary>
		private void GetDynamicDeclarations(IPellelixDesigner designer)
		{
			if (_objectType.IsDynamic)
			{
				var method = _objectType.DesignMethod;

				if (method != null)
				{
					Reflect.InvokeMethod(method, Instance, new object[] { designer });
				}
			}
		}

		/// <summary>
		/// Same rule as GetDynamicDeclarations, but calls the method named "Execute" with the
		/// request and response. It runs before the static outputs are published.
		/// </summary>
		private void GetDynamicOutput(IPellelixRequest request, IPellelixResponse response)
		{
			if (_objectType.IsDynamic)
			{
				var method = _objectType.ExecuteMethod;

				if (method != null)
				{
					Reflect.InvokeMethod(method, Instance, new object[] { request, response });
				}
			}
		}
	}

	/// <summary>
	/// Wrapper for one marked method, invoked on a given instance through Reflect.
	/// </summary>
	public class PellelixObjectMethod
	{
		private readonly System.Reflection.MethodInfo _methodInfo;

		public PellelixObjectMethod(System.Reflection.MethodInfo methodInfo)
		{
			_methodInfo = methodInfo;
		}

		public void Invoke(Object service)
		{
			Reflect.InvokeMethod(_methodInfo, service, null);
		}

		/// <summary>
		/// Throws on the first rule broken, unlike PellelixObjectValidator, which collects
		/// messages. PellelixObject.Validate goes through the validator, not this method.
		/// </summary>
		public void Validate()
		{
			if (_methodInfo.ReturnType != typeof (void))
			{
				throw new InvalidServiceException("[PellelixServiceMethod] methods must return void.");
			}

			if (_methodInfo.GetParameters().Length != 0)
			{
				throw new InvalidServiceException("[PellelixServiceMethod] methods must not take any parameters.");
			}
		}
	}

	/// <summary>
	/// Reflected description of an integration type. Only the name, description, license key,
	/// interval and show flags are stored. Every list and flag below is recomputed by reflection on
	/// each access, so callers in loops repeat that work.
	/// </summary>
	public class PellelixObjectType
	{
		private readonly Type _baseType;

		private String _name;

		private String _description;

		private String _licenseKey;

		private int _monitorInterval;

		private bool _showInputs;

		private bool _showFilters;

		/// <summary>
		/// Checks the monitor attribute on the type itself only, not inherited ones.
		/// </summary>
		public bool IsMonitor
		{
			get
			{
				return QikFramework.IsMonitor(_baseType);
			}
		}

		/// <summary>
		/// True when the type implements the interface named by
		/// QikFramework.PellelixObjectInterface.
		/// </summary>
		public bool IsDynamic
		{
			get
			{
				return QikFramework.IsDynamicObject(_baseType);
			}
		}

		/// <summary>
		/// Here an inherited data attribute also counts, unlike QikFramework.IsPellelixObjectData,
		/// which checks only the type's own attributes.
		/// </summary>
		public bool IsDataClass
		{
			get
			{
				return Reflect.HasAttribute(_baseType, QikFramework.PellelixObjectDataAttribute, true);
			}
		}

		public Type BaseType
		{
			get
			{
				return _baseType;
			}
		}

		/// <summary>
		/// The three configuration getters return neutral values when no property has the
		/// configuration attribute: an empty string, or ConfigurationUsage.NotUsed.
		/// </summary>
		public String ConfigurationName
		{
			get
			{
				if (ConfigProperty == null)
				{
					return String.Empty;
				}

				return QikFramework.MakePellelixConfigProperty(ConfigProperty).Name;
			}
		}

		public String ConfigurationClassName
		{
			get
			{
				if (ConfigProperty == null)
				{
					return String.Empty;
				}

				return QikFramework.MakePellelixConfigProperty(ConfigProperty).ClassName;
			}
		}

		public ConfigurationUsage ConfigurationUsage
		{
			get
			{
				if (ConfigProperty == null)
				{
					return ConfigurationUsage.NotUsed;
				}

				return QikFramework.MakePellelixConfigProperty(ConfigProperty).Usage;
			}
		}

		public String ClassName
		{
			get
			{
				return _baseType.FullName;
			}
		}

		/// <summary>
		/// Returns the public parameterless instance constructor, or null when the type has none;
		/// the validator reports null as an error.
		/// </summary>
		public System.Reflection.ConstructorInfo DefaultConstructor
		{
			get
			{
				return _baseType.GetConstructor(new Type[0]);
			}
		}

		public virtual String Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		public int MonitorInterval
		{
			get
			{
				return _monitorInterval;
			}
			set
			{
				_monitorInterval = value;
			}
		}

		public List<System.Reflection.PropertyInfo> InputProperties
		{
			get
			{
				return Reflect.GetPropertiesWithAttribute(_baseType, QikFramework.PellelixInputAttribute, true);
			}
		}

		public String LicenseKey
		{
			get { return _licenseKey; }
			set { _licenseKey = value; }
		}

		public List<System.Reflection.PropertyInfo> FilterProperties
		{
			get
			{
				return Reflect.GetPropertiesWithAttribute(_baseType, QikFramework.PellelixFilterAttribute, true);
			}
		}

		/// <summary>
		/// Subset of OutputProperties whose property type carries the data attribute, inherited
		/// ones included, kept in the same order.
		/// </summary>
		public List<System.Reflection.PropertyInfo> ComplexOutputProperties
		{
			get
			{
				List<System.Reflection.PropertyInfo> complexProperties = new List<System.Reflection.PropertyInfo>();

				foreach (var p in OutputProperties)
				{
					if (Reflect.HasAttribute(p.PropertyType, QikFramework.PellelixObjectDataAttribute, true))
						complexProperties.Add(p);
				}

				return complexProperties;
			}
		}

		public List<System.Reflection.PropertyInfo> OutputProperties
		{
			get
			{
				return Reflect.GetPropertiesWithAttribute(_baseType, QikFramework.PellelixOutputAttribute, true);
			}
		}

		public List<System.Reflection.MethodInfo> Methods
		{
			get
			{
				return Reflect.GetMethodsWithAttribute(_baseType, QikFramework.PellelixObjectMethodAttribute, true);
			}
		}

		/// <summary>
		/// Null when no property has the configuration attribute. The configuration getters above
		/// and PellelixObject.SetConfiguration test for that.
		/// </summary>
		public System.Reflection.PropertyInfo ConfigProperty
		{
			get
			{
				return Reflect.GetPropertyWithAttribute(_baseType, QikFramework.PellelixConfigAttribute, true);
			}
		}

		/// <summary>
		/// Looked up by the fixed name "Design" and used only when IsDynamic is true.
		/// </summary>
		public System.Reflection.MethodInfo DesignMethod
		{
			get
			{
				return Reflect.GetNamedMethod(_baseType, QikFramework.PellelixDesignMethod);
			}
		}

		public System.Reflection.MethodInfo ExecuteMethod
		{
			get
			{
				return Reflect.GetNamedMethod(_baseType, QikFramework.PellelixExecuteMethod);
			}
		}
		public virtual String Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		/// <summary>
		/// Final path segment of the assembly's CodeBase.
		/// </summary>
		public String LibraryName
		{
			get
			{
				return System.IO.Path.GetFileName(_baseType.Assembly.CodeBase);
			}
		}

		public bool ShowInputs
		{
			get
			{
				return _showInputs;
			}
			set
			{
				_showInputs = value;
			}
		}

		public bool ShowFilters
		{
			get
			{
				return _showFilters;
			}
			set
			{
				_showFilters = value;
			}
		}

		/// <summary>
		/// Name starts as the short type name and the interval at 0.
		/// QikFramework.MakePellelixObjectType overwrites these from the object and monitor
		/// attributes when they are present.
		/// </summary>
		public PellelixObjectType(Type type)
		{
			_baseType = type;
			_name = type.Name;
			_description = String.Empty;
			_licenseKey = String.Empty;
			_monitorInterval = 0;
		}
	}

	/// <summary>
	/// Accumulates error messages across all checks so that a single AssertValid reports
	/// everything. An instance keeps its errors, so reusing it for a second type also reports the
	/// first type's errors.
	/// </summary>
	public class PellelixObjectValidator
	{
		private readonly List<String> _errors = new List<String>();

		public List<String> Errors
		{
			get
			{
				return _errors;
			}
		}

		/// <summary>
		/// Data classes skip the constructor, configuration and method checks and get only property
		/// checks. Interfaces skip the constructor check, since an interface has no constructors.
		/// </summary>
		public void ValidateObject(PellelixObjectType objectType)
		{
			if (!objectType.IsDataClass)
			{
				if (!objectType.BaseType.IsInterface)
				{
					ValidateDefaultConstructor(objectType);
				}


				ValidateConfigProperty(objectType);
				ValidateObjectMethods(objectType);
			}

			ValidateInputProperties(objectType);
			ValidateOutputProperties(objectType);
			ValidateFilterProperties(objectType);
		}

		/// <summary>
		/// Used for the configuration property's type: only inputs and outputs are checked, not
		/// filters.
		/// </summary>
		public void ValidateObjectData(PellelixObjectType objectType)
		{
			ValidateInputProperties(objectType);
			ValidateOutputProperties(objectType);
		}

		/// <summary>
		/// Builds a header followed by two line breaks, then appends each message in order with no
		/// separator. Example: errors "A." and "B." end the text with "A.B.".
		/// </summary>
		public void AssertValid()
		{
			if (_errors.Count != 0)
			{
				var buf = new System.Text.StringBuilder("Quick Integration ValidateObject Exception.");
				buf.AppendLine();
				buf.AppendLine();
				foreach (var error in _errors)
				{
					buf.Append(error);
				}
				throw new InvalidServiceException(buf.ToString());
			}
		}

		private void ValidateDefaultConstructor(PellelixObjectType objectType)
		{
			if (objectType.DefaultConstructor == null)
			{
				AddError("The class should have a public zero-argument constructor.");
			}
		}

		/// <summary>
		/// The configuration property needs a public setter. Only then are the setter, the property
		/// type's data attribute and that type's inputs and outputs checked, with their errors
		/// added to this same list.
		/// </summary>
		private void ValidateConfigProperty(PellelixObjectType objectType)
		{
			var prop = objectType.ConfigProperty;

			if (prop != null && ValidateSetMethod(prop))
			{
				ValidatePublicMethod(prop.GetSetMethod());
				ValidateInstanceMethod(prop.GetSetMethod());
				ValidateHasAttribute(prop.PropertyType, QikFramework.PellelixObjectDataAttribute);
				ValidateObjectData(new PellelixObjectType(prop.PropertyType));
			}
		}

		/// <summary>
		/// A TypeInfo member is reported as "type"; other members use their MemberType name, such
		/// as Property.
		/// </summary>
		private void ValidateHasAttribute(System.Reflection.MemberInfo member, String attributeName)
		{
			//Member is presumbly a type
			if (!Reflect.HasAttribute(member, attributeName, true))
			{
				AddError(
					String.Format("The {0} {1} should include the attribute {2}.",
					              member.MemberType == System.Reflection.MemberTypes.TypeInfo
					              	? "type"
					              	: member.MemberType.ToString(), member.Name, attributeName));
			}
		}

		/// <summary>
		/// Inputs are written through SetValue, so they need a public instance setter. Outputs and
		/// filters below are read, so they need a public instance getter.
		/// </summary>
		private void ValidateInputProperties(PellelixObjectType objectType)
		{
			foreach (var propertyInfo in objectType.InputProperties)
			{
				if (ValidateSetMethod(propertyInfo))
				{
					ValidateInstanceMethod(propertyInfo.GetSetMethod());
					ValidatePublicMethod(propertyInfo.GetSetMethod());
				}
			}
		}

		private void ValidateOutputProperties(PellelixObjectType objectType)
		{
			foreach (var propertyInfo in objectType.OutputProperties)
			{
				if (ValidateGetMethod(propertyInfo))
				{
					ValidateInstanceMethod(propertyInfo.GetGetMethod());
					ValidatePublicMethod(propertyInfo.GetGetMethod());
				}
			}
		}

		private void ValidateFilterProperties(PellelixObjectType objectType)
		{
			foreach (var propertyInfo in objectType.FilterProperties)
			{
				if (ValidateGetMethod(propertyInfo))
				{
					ValidateInstanceMethod(propertyInfo.GetGetMethod());
					ValidatePublicMethod(propertyInfo.GetGetMethod());
				}
			}
		}

		private void ValidateObjectMethods(PellelixObjectType objectType)
		{
			foreach (var methodInfo in objectType.Methods)
			{
				ValidateInstanceMethod(methodInfo);
				ValidatePublicMethod(methodInfo);
				ValidateVoidMethod(methodInfo);
				ValidateNoParameters(methodInfo);
			}
		}

		/// <summary>
		/// Returns false after recording the error, so the caller skips the checks on a missing
		/// accessor. GetGetMethod() without arguments returns only a public accessor, so a private
		/// getter also counts as missing.
		/// </summary>
		private bool ValidateGetMethod(System.Reflection.PropertyInfo property)
		{
			if (property.GetGetMethod() == null)
			{
				AddError(String.Format("The property {0} should have a public get method.", property.Name));
				return false;
			}

			return true;
		}

		private bool ValidateSetMethod(System.Reflection.PropertyInfo property)
		{
			if (property.GetSetMethod() == null)
			{
				AddError(String.Format("The property {0} should have a public set method.", property.Name));
				return false;
			}

			return true;
		}

		private void ValidateInstanceMethod(System.Reflection.MethodBase method)
		{
			if (method.IsStatic)
			{
				AddError(String.Format("The method {0} should not be static.", method.Name));
			}
		}

		private void ValidatePublicMethod(System.Reflection.MethodBase method)
		{
			if (!method.IsPublic)
			{
				AddError(String.Format("The method {0} should be public.", method.Name));
			}
		}

		private void ValidateVoidMethod(System.Reflection.MethodInfo method)
		{
			if (method.ReturnType != typeof (void))
			{
				AddError(String.Format("The method {0} should be void.", method.Name));
			}
		}

		private void ValidateNoParameters(System.Reflection.MethodInfo method)
		{
			if (method.GetParameters().Length != 0)
			{
				AddError(String.Format("The method {0} should not take any parameters.", method));
			}
		}

		private void AddError(String error)
		{
			_errors.Add(error);
		}
	}

	/// <summary>
	/// Plain holder for a declared output; a new output starts as String with an empty description.
	/// </summary>
	public class PellelixOutput
	{
		private String _name;
		private String _description;
		private OutputType _outputType;

		public String Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public OutputType OutputType
		{
			get
			{
				return _outputType;
			}
			set
			{
				_outputType = value;
			}
		}

		public String Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		public PellelixOutput(String name)
		{
			_name = name;
			_description = String.Empty;
			_outputType = OutputType.String;
		}
	}

	/// <summary>
	/// Fluent builder that edits the PellelixOutput it was given and can add a matching filter
	/// through the designer.
	/// </summary>
	public class PellelixOutputBuilder : IPellelixOutput
	{
		/// <summary>
		/// Relation flag sets chosen by WithFilter() from the output type: four relations for
		/// date-time, six for numbers, eight for strings.
		/// </summary>
		private const Relation DateTimeFilterRelations = Relation.EqualTo | Relation.NotEqualTo | Relation.Before | Relation.After;

		private const Relation NumberFilterRelations = Relation.EqualTo | Relation.NotEqualTo | Relation.LessThan
			| Relation.LessThanOrEqualTo | Relation.GreaterThan | Relation.GreaterThanOrEqualTo;

		private const Relation StringFilterRelations = Relation.EqualTo | Relation.NotEqualTo | Relation.Contains
			| Relation.DoesNotContain | Relation.StartsWith | Relation.EndsWith | Relation.Matches | Relation.DoesNotMatch;

		private readonly PellelixDesigner _designer;

		private readonly PellelixOutput _parent;

		public PellelixOutputBuilder(PellelixDesigner designer, PellelixOutput parent)
		{
			_designer = designer;
			_parent = parent;
		}

		/// <summary>
		/// Mutates the shared PellelixOutput, so the type must be set before WithFilter() for the
		/// matching relation set to be chosen.
		/// </summary>
		public IPellelixOutput AsNumber()
		{
			_parent.OutputType = OutputType.Number;
			return this;
		}

		public IPellelixOutput AsDateTime()
		{
			_parent.OutputType = OutputType.DateTime;
			return this;
		}

		public IPellelixOutput AsString()
		{
			_parent.OutputType = OutputType.String;
			return this;
		}

		public IPellelixOutput WithDescription(String description)
		{
			_parent.Description = description;
			return this;
		}

		/// <summary>
		/// Returns the filter builder rather than this output builder, so a chain continues on the
		/// filter; the filter takes the output's Name.
		/// </summary>
		public IPellelixFilter WithFilter(Relation relations)
		{
			return _designer.AddFilter(_parent.Name).WithRelations(relations);
		}

		/// <summary>
		/// Example: AsNumber().WithFilter() adds a filter allowing the six number relations. A
		/// DateTime output also gets a date-time browser, and anything else, including the default
		/// String type, gets the string relations.
		/// </summary>
		public IPellelixFilter WithFilter()
		{
			if (_parent.OutputType == OutputType.DateTime)
			{
				return WithFilter(DateTimeFilterRelations).WithDateTimeBrowser();
			}

			if (_parent.OutputType == OutputType.Number)
			{
				return WithFilter(NumberFilterRelations);
			}

			return WithFilter(StringFilterRelations);
		}

		/// <summary>
		/// Internal hook that lets PellelixOutputProperty set any OutputType in one call.
		/// </summary>
		internal IPellelixOutput WithType(OutputType type)
		{
			_parent.OutputType = type;
			return this;
		}
	}

	public class PellelixOutputCollection : System.Collections.ObjectModel.ReadOnlyCollection<PellelixOutput>
	{
		public PellelixOutputCollection(IList<PellelixOutput> list)
			: base(list)
		{
		}

		/// <summary>
		/// Linear scan that returns the first output whose Name equals name exactly (ordinal,
		/// case-sensitive), or null when none match.
		/// </summary>
		public PellelixOutput Find(String name)
		{
			foreach (PellelixOutput o in Items)
			{
				if (o.Name.Equals(name)) return o;
			}

			return null;
		}
	}

	public class PellelixOutputProperty : PellelixProperty
	{
		/// <summary>
		/// Designer wrapper for correlated output types. Outputs and filters go to the real
		/// designer, while inputs go to a builder that is registered nowhere, so the correlated
		/// type's inputs are dropped.
		/// </summary>
		private class OutputOnlyDesigner : IPellelixDesigner
		{
			private readonly IPellelixDesigner _parent;

			public OutputOnlyDesigner(IPellelixDesigner parent)
			{
				_parent = parent;
			}

			public IPellelixInput AddInput(string name)
			{
				return new PellelixInputBuilder(new PellelixInput(name));
			}

			public IPellelixOutput AddOutput(string name)
			{
				return _parent.AddOutput(name);
			}

			public IPellelixFilter AddFilter(string name)
			{
				return _parent.AddFilter(name);
			}

			/// <summary>
			/// Nested correlated types are designed through this same wrapper, so their inputs are
			/// dropped too.
			/// </summary>
			public void AddCorellatedData(Type type)
			{
				var complexDeclaration = new PellelixObject(type);
				complexDeclaration.Design(this);
			}
		}

		private string _description;

		private OutputType _outputType;

		/// <summary>
		/// Unique identifer of the property.
		/// </summary>
		public String Id
		{
			get
			{
				return PropertyName;
			}
		}

		public String Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		public OutputType OutputType
		{
			get
			{
				return _outputType;
			}
			set
			{
				_outputType = value;
			}
		}

		/// <summary>
		/// The output type comes from CoreType at construction.
		/// QikFramework.MakePellelixOutputProperty applies the attribute's name and description
		/// afterwards.
		/// </summary>
		internal PellelixOutputProperty(System.Reflection.PropertyInfo property)
			: base(property)
		{
			_outputType = GetOutputType(CoreType);
		}

		/// <summary>
		/// A correlated property expands into the declarations of its CoreType, designed as a
		/// separate object. Any other property becomes one output under Name with the stored type
		/// and description.
		/// </summary>
		public void Design(IPellelixDesigner designer)
		{
			if (IsCorrelated)
			{
				var complexDeclaration = QikFramework.MakePellelixObject(CoreType);
				complexDeclaration.Design(new OutputOnlyDesigner(designer));
			}
			else
			{
				// The cast assumes the designer returns a PellelixOutputBuilder. Any other builder
				// gives null here and fails on the next line.
				var builder = designer.AddOutput(Name) as PellelixOutputBuilder;
				builder.WithType(OutputType).WithDescription(Description);
			}
		}

		/// <summary>
		/// Any failure while reading or publishing the value is rethrown as ApplicationException
		/// naming the property, with the original message in the text.
		/// </summary>
		public void Publish(object pellelixObject, IPellelixRequest request, IPellelixResponse response)
		{
			try
			{
				DoPublish(pellelixObject, response);
			}
			catch (Exception e)
			{
				string error = String.Format("Failed to read property {0}. Reason: {1}", Name, e.Message);
				throw new ApplicationException(error);
			}
		}

		/// <summary>
		/// Maps by TypeCode: every integral and floating type, and decimal, is Number; DateTime is
		/// DateTime; everything else, such as bool, char, string and other objects, is String.
		/// Enums report their underlying TypeCode, so an int-based enum is Number.
		/// </summary>
		public static OutputType GetOutputType(Type type)
		{
			switch (Type.GetTypeCode(type))
			{
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return OutputType.Number;

				case TypeCode.DateTime:
					return OutputType.DateTime;

				default:
					return OutputType.String;
			}
		}

		private void DoPublish(Object pellelixObject, IPellelixResponse response)
		{
			Object o = GetValue(pellelixObject);

			// Correlated values are published without a name, singly or as a range; others are
			// published under Name. A collection value that does not implement IEnumerable becomes
			// null through the as cast.
			if (IsCorrelated)
			{
				if (IsCollection)
				{
					response.PublishRange(o as System.Collections.IEnumerable);
				}
				else
				{
					response.Publish(o);
				}
			}
			else
			{
				if (IsCollection)
				{
					response.PublishRange(Name, o as System.Collections.IEnumerable);
				}
				else
				{
					response.Publish(Name, o);
				}
			}
		}
	}
}
