using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace MIMENIX.Device.DetectorArray
{
	/// <summary>
	/// Properties collection class
	/// </summary>
	[ComVisible(false)]
	public class Properties : IProperties
	{
		#region events

		/// <summary>
		/// multicast event for property change notification
		/// </summary>
		public event EventHandler<PropertiesChangedEventArgs> PropertiesChanged;

		#endregion

    #region data

    // the property values by key
    private readonly Dictionary<string, string> m_oDictionary;

    // locking object to make sure the Dictionary operations are happening atomically
    private readonly object m_oLock = new object();
    #endregion

		#region construction
    /// <summary>
    /// Initializes a new instance of the <see cref="Properties"/> class.
    /// </summary>
		public Properties()
		{
      // init dictionary.
      m_oDictionary = new Dictionary<string, string>();
		}

    /// <summary>
    /// Initializes a new instance of the <see cref="Properties"/> class.
    /// Create new Properties instance as a copy of the passed Properties.
    /// </summary>
    /// <param name="p_oProperties">The properties to copy from.</param>
    public Properties(Properties p_oProperties)
		{
			// Only the entries are copied. PropertiesChanged subscribers are not carried over, and
			// later changes to either instance stay separate.
			if(null == p_oProperties)
				throw new ArgumentNullException();

      // create a copy of the passed values
      lock (p_oProperties.m_oLock)
      {
        m_oDictionary = new Dictionary<string, string>(p_oProperties.m_oDictionary);
      }
		}
		#endregion

		#region IProperties Members

    /// <summary>
    /// Gets a count of the properties in the collection.
    /// </summary>
    public int Count
    {
      get { return m_oDictionary.Count; }
    }

		/// <summary>
		/// Determines whether this collection contains the key.
		/// </summary>
		/// <param name="p_eKey">Key of the property to check.</param>
		/// <returns><c>True</c> if collection contains key; otherwise, <c>false</c> .</returns>
		public bool ContainsKey(mimenixDetectorPropertyString p_eKey)
		{
			// Enum keys are stored under their member names, so both overloads reach the same
			// entries. Unlike the indexer and Add, there is no IsDefined check here.
			return ContainsKey(p_eKey.ToString());
		}

		/// <summary>
		/// Determines whether this collection contains the key.
		/// </summary>
		/// <param name="p_strKey">The property key to check.</param>
		/// <returns><c>True</c> if collection contains key; otherwise, <c>false</c> .</returns>
		public bool ContainsKey(string p_strKey)
		{
			// A null key makes the Dictionary throw ArgumentNullException.
			lock (m_oLock)
			{
				return m_oDictionary.ContainsKey(p_strKey);
			}
		}

		/// <summary>
		/// Tries the get the value from the collection.
		/// </summary>
		/// <param name="p_eKey">Key of the property to get value of.</param>
		/// <param name="p_oValue">The value of the property.</param>
		/// <returns><c>True</c> if the collection contains the key and the value could be read; otherwise, <c>false</c> .</returns>
		public bool TryGetValue(mimenixDetectorPropertyString p_eKey, out string p_oValue)
		{
			return TryGetValue(p_eKey.ToString(), out p_oValue);
		}

		/// <summary>
		/// Tries the get the value from the collection.
		/// </summary>
		/// <param name="p_strKey">Key of the property to get value of.</param>
		/// <param name="p_oValue">The value of the property.</param>
		/// <returns><c>True</c> if the collection contains the key and the value could be read; otherwise, <c>false</c> .</returns>
		public bool TryGetValue(string p_strKey, out string p_oValue)
		{
			lock (m_oLock)
			{
				return m_oDictionary.TryGetValue(p_strKey, out p_oValue);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="System.String"/> value at the specified key.
		/// </summary>
		/// <value>The key of the property.</value>
		public string this[mimenixDetectorPropertyString p_eKey]
		{
			get
			{
        // IsDefined rejects numeric values cast to the enum that have no member. Those would
        // otherwise be stored under their number as text.
        if (false == Enum.IsDefined(typeof(mimenixDetectorPropertyString), p_eKey))
          throw new ArgumentException("The key is invalid.");

        return this[p_eKey.ToString()];
			}
			set
			{
        if (false == Enum.IsDefined(typeof(mimenixDetectorPropertyString), p_eKey))
          throw new ArgumentException("The key is invalid.");

        this[p_eKey.ToString()] = value;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="System.String"/> value at the specified key.
		/// </summary>
		/// <value>The key of the property.</value>
    public string this[string p_strKey]
    {
			get
			{
				if(string.IsNullOrEmpty(p_strKey))
					throw new ArgumentException("The key is null or empty");

				// A missing key throws KeyNotFoundException; use TryGetValue for optional
				// properties.
				lock (m_oLock)
				{
					return m_oDictionary[p_strKey];
				}
			}
			set
			{
				if(string.IsNullOrEmpty(p_strKey))
					throw new ArgumentException("The key is null or empty");

				PropertyModification eModification = PropertyModification.None;

				// Classification and write happen under one lock, so the reported modification
				// matches the value actually replaced.
				lock (m_oLock) // lock while switching values
				{
          if (m_oDictionary.ContainsKey(p_strKey))
          {
            // String equality compares contents, so writing the same text yields None.
            if (m_oDictionary[p_strKey] == value) // Property exists, but contains the same value.
              eModification = PropertyModification.None;
            else // Property exists, but value changed.
              eModification = PropertyModification.ValueChanged;
          }
          else
            eModification = PropertyModification.PropertyAdded;

					m_oDictionary[p_strKey] = value;
				}

        // The event is raised outside the lock so handlers can read or write this collection. It
        // is raised even when nothing changed, with PropertyModification.None.
        RaisePropertiesChangedEvent(p_strKey, eModification, value);
			}
		}

		/// <summary>
		/// Adds the specified new value to the collection under the specified key.
		/// </summary>
		/// <param name="p_eKey">The key of the property.</param>
		/// <param name="p_oValue">The value of the property.</param>
    public void Add(mimenixDetectorPropertyString p_eKey, string p_oValue)
    {
      if (false == Enum.IsDefined(typeof(mimenixDetectorPropertyString), p_eKey))
        throw new ArgumentException("The key is invalid.");

      Add(p_eKey.ToString(), p_oValue);
    }

		/// <summary>
		/// Adds the specified new value to the collection under the specified key.
		/// </summary>
		/// <param name="p_strKey">The key of the property.</param>
		/// <param name="p_oValue">The value of the property.</param>
    public void Add(string p_strKey, string p_oValue)
    {
      if (string.IsNullOrEmpty(p_strKey))
        throw new ArgumentException("The key is null or empty");

			lock (m_oLock) // lock while switching values
			{
        // Unlike the indexer setter, Add refuses to overwrite an existing key.
        if (m_oDictionary.ContainsKey(p_strKey))
          throw new ArgumentException("The property already exists.");

        m_oDictionary.Add(p_strKey, p_oValue);
      }

      // Handlers run synchronously on the caller's thread after the lock is released.
      RaisePropertiesChangedEvent(p_strKey, PropertyModification.PropertyAdded, p_oValue);
    }
    #endregion

    #region IEnumerable<KeyValuePair<string,string>> Members

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.Collections.Generic.IEnumerator{T}"/> that can be used to iterate through the collection.
    /// </returns>
    public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
    {
      // This enumerates the live dictionary, so a write during enumeration makes the enumerator
      // throw InvalidOperationException.
      return m_oDictionary.GetEnumerator();
    }

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>
    /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
    /// </returns>
    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
    #endregion
    #region internal
    /// <summary>
    /// Raises the properties changed event if it has at least one subscriber
    /// </summary>
    /// <param name="p_strKey">the property key for the notification</param>
    /// <param name="p_eModification">the property modification type</param>
    /// <param name="p_strValue">the property value for the notification</param>
    protected virtual void RaisePropertiesChangedEvent(
      string p_strKey,
      PropertyModification p_eModification,
      string p_strValue)
    {
      // The local copy keeps a concurrent unsubscribe from turning the delegate null between the
      // check and the call.
      EventHandler<PropertiesChangedEventArgs> oSafeCopy = PropertiesChanged;
      if (null != oSafeCopy)
      {
        oSafeCopy(this, new PropertiesChangedEventArgs(
          p_strKey,
          p_eModification,
          p_strValue));
      }
    }
    #endregion
  }
}
