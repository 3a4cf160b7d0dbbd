using System;
using System.Collections.Generic;
using System.Linq;
using MIMENIX.Device.DetectorArray.DetectorSpecific;


namespace MIMENIX.Device.DetectorArray.Profile
{
	/// <summary>
	/// Profiles collection class that allows easy and uniform extraction from multi- and two-dimensional detectors.
	/// </summary>
	/// <remarks>Supports OCTAVIUS 729, OCTAVIUS 1000, OCTAVIUS 1600, OCTAVIUS II 400, verisoft LA 48, STARCHECK Maxi, STARCHECK 27x27.</remarks>
	internal class ProfilesData : IProfilesData
	{
    #region data
    private readonly IDataSource m_oDataSource = null;
    /// <summary>
    /// Holds the precomputed profiles for detectors with their own extractor. It stays null for
    /// detectors whose profiles are built on demand from the layout.
    /// </summary>
    private readonly IList<IProfileData> m_oProfiles = null;
    private readonly mimenixDetectorProfilesType m_eProfilesType;
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="ProfilesData"/> class.
    /// </summary>
    /// <param name="p_oData">The data to use for profile extraction.</param>
    /// <param name="p_eDoseType">The desired detector data type, e.g. dose, partial dose or signal.</param>
    /// <param name="p_eProfilesType">The profiles mode.</param>
    /// <param name="p_fCenterChamberInterpolationThresholdInPercent">The optional center chamber interpolation threshold in percent.</param>
    public ProfilesData(IDataSource p_oData, mimenixDetectorDataTypes p_eDoseType, mimenixDetectorProfilesType p_eProfilesType, float? p_fCenterChamberInterpolationThresholdInPercent)
    {
      if (null == p_oData)
        throw new ArgumentNullException();

      m_oDataSource = p_oData;
      m_eProfilesType = p_eProfilesType;

      // Recorded for the on-demand profiles, which are created with this data type.
      DataType = p_eDoseType;

      // Detectors with a dedicated extractor get all their profiles built here. The matrix-based
      // group is handled later by Count and the indexer.
      switch (DetectorKey)
      {
        case mimenixDetectorKey.Octavius_1000:
        case mimenixDetectorKey.Octavius_1000XDR:
          {
						m_oProfiles = Octavius1000ProfilesExtractor.GetProfiles(m_oDataSource, p_eDoseType, p_eProfilesType);
						break;
          }

        case mimenixDetectorKey.Octavius_1500:
        case mimenixDetectorKey.Octavius_1500XDR:
        case mimenixDetectorKey.Octavius_1500MR:
          {
						m_oProfiles = Octavius1500ProfilesExtractor.GetProfiles(m_oDataSource, p_eDoseType, p_eProfilesType);
						break;
          }

        case mimenixDetectorKey.StarCheck:
          {
						m_oProfiles = StarCheckProfilesExtractor.GetProfiles(m_oDataSource, p_eDoseType, p_eProfilesType, p_fCenterChamberInterpolationThresholdInPercent);
						break;
          }

        case mimenixDetectorKey.StarCheckMaxi:
        case mimenixDetectorKey.StarCheckMaxiMR:
          {
						m_oProfiles = StarCheckMaxiProfilesExtractor.GetProfiles(m_oDataSource, p_eDoseType, p_eProfilesType);
						break;
          }

        case mimenixDetectorKey.LA48:
          {
						m_oProfiles = LA48ProfilesExtractor.GetProfiles(m_oDataSource, p_eDoseType, p_eProfilesType);
						break;
          }

        case mimenixDetectorKey.TwoDArray:
        case mimenixDetectorKey.Octavius_729:
        case mimenixDetectorKey.TwoDArrayXDR:
        case mimenixDetectorKey.Octavius_3000:
        case mimenixDetectorKey.TwoDArrayDemo:
        case mimenixDetectorKey.Octavius_729XDR:
          {
            // profiles are extracted on demand from the matrix data
            break;
          }

        // Unknown detector keys are rejected at construction, so Count and the indexer never see
        // them.
        default:
          throw new System.Exception();
			}
		}

		#region IProfileData Members

		/// <summary>
		/// Gets the count of profiles in the collection.
		/// </summary>
		/// <value>The count of profiles in this collection.</value>
		public int Count
		{
			get
			{
        // A precomputed list always takes precedence over the subset and layout rules below.
        if (null != m_oProfiles)
          return m_oProfiles.Count();

        // check if a sub set of profiles is requested
        if (mimenixDetectorProfileDirections.None != m_oDataSource.DataSubSet)
          return m_oDataSource.DataSubSet.GetFlags().Count() - 1; // subtract the mimenixDetectorProfileDirections.None

        // check if the current detector supports profile extraction based on the matrix data
        if (!DetectorKey.IsAny(mimenixDetectorKey.TwoDArray, mimenixDetectorKey.Octavius_3000, mimenixDetectorKey.TwoDArrayDemo, mimenixDetectorKey.Octavius_729, mimenixDetectorKey.TwoDArrayXDR, mimenixDetectorKey.Octavius_729XDR))
          throw new Exception("Detector does not support generic profile extraction.");

        // Index order for matrix-based detectors is horizontal profiles, then vertical, then the
        // two center diagonals, then the off-center diagonals of each diagonal direction. These
        // counts must stay in step with the indexer.
        switch (m_eProfilesType)
        {
          case mimenixDetectorProfilesType.Base:
					{
            return m_oDataSource.Layout.ProfilesCount[mimenixDetectorProfileDirections.LR];
					}

          case mimenixDetectorProfilesType.All:
					{
            // The +2 accounts for the two center diagonals, which HorizontalVertical includes.
            return m_oDataSource.Layout.ProfilesCount[mimenixDetectorProfileDirections.TG] + m_oDataSource.Layout.ProfilesCount[mimenixDetectorProfileDirections.LR] + 2;
					}

          case mimenixDetectorProfilesType.AdditionalDiagonals:
					{
            // ProfilesCount of each diagonal direction already includes its center profile. This
            // sum therefore equals horizontal + vertical + 2 center diagonals + both off-center
            // sets.
            return m_oDataSource.Layout.ProfilesCount[mimenixDetectorProfileDirections.TG] + m_oDataSource.Layout.ProfilesCount[mimenixDetectorProfileDirections.LR] + m_oDataSource.Layout.ProfilesCount[mimenixDetectorProfileDirections.TL_GR] + m_oDataSource.Layout.ProfilesCount[mimenixDetectorProfileDirections.TR_GL];
					}

          default:
            // Any other mode, including None, yields an empty collection.
            return 0;
				}
			}
		}

    /// <summary>
    /// Gets the profile at the specified index.
    /// </summary>
    /// <param name="p_iIndex">Index of the profile in the collection.</param>
    /// <returns>The profile object at the specified collection index.</returns>
    public IProfileData this[int p_iIndex]
		{
			get
			{
        // Negative indices, and mode None without a precomputed list or a requested subset, are
        // rejected before any lookup.
        if (p_iIndex < 0 || (mimenixDetectorProfilesType.None == m_eProfilesType && null == m_oProfiles && mimenixDetectorProfileDirections.None == m_oDataSource.DataSubSet))
          throw new ArgumentOutOfRangeException();

        // The precomputed list checks the upper index bound itself.
        if (null != m_oProfiles)
          return m_oProfiles[p_iIndex];

        // check if a sub set of profiles is requested
        if (mimenixDetectorProfileDirections.None != m_oDataSource.DataSubSet)
        {
          // A subset yields one center profile (offset 0) per requested direction, in GetFlags
          // order.
          int iIndex = 0;

          // extract only one profile
          foreach (mimenixDetectorProfileDirections eDirection in m_oDataSource.DataSubSet.GetFlags())
          {
            if (mimenixDetectorProfileDirections.None != eDirection) // skip mimenixDetectorProfileDirections.None
            {
              if (iIndex == p_iIndex)
                return new ProfileData(m_oDataSource, DataType, eDirection, 0f);

              iIndex++;
            }
          }
          throw new ArgumentOutOfRangeException();
        }

        // offset in profiles
        int iOffset = 0;

				mimenixDetectorProfileDirections eProfileTypeByIndex = mimenixDetectorProfileDirections.LR; // the profile type as it corresponds to the profile index

        int iCount=0;
				#region get center horizontal profiles
        eProfileTypeByIndex = mimenixDetectorProfileDirections.LR;
        iCount = m_oDataSource.Layout.ProfilesCount[eProfileTypeByIndex];
        iOffset += iCount;
				{
          if (p_iIndex < iOffset)
          {
            // iOffset − iCount is zero in this first block, so iChamberIndex equals p_iIndex.
            int iChamberIndex = iOffset - iCount + p_iIndex;
            // Profiles are spaced around the center one. For example, with 27 profiles 5 mm apart,
            // index 0 is −65 mm, 13 is 0 and 26 is +65 mm.
            double dPosition = (m_oDataSource.Layout.InterProfilePositionOffset[eProfileTypeByIndex] + 0.0) * (iChamberIndex - iCount / 2);
            return new ProfileData(m_oDataSource, DataType, eProfileTypeByIndex, (float)dPosition);
          }

          // Horizontal mode ends after the horizontal profiles.
          if (!m_eProfilesType.IsAny(mimenixDetectorProfilesType.All, mimenixDetectorProfilesType.AdditionalDiagonals))
            throw new ArgumentOutOfRangeException();
				}
				#endregion
				#region get center vertical profiles
        eProfileTypeByIndex = mimenixDetectorProfileDirections.TG;
        iCount = m_oDataSource.Layout.ProfilesCount[eProfileTypeByIndex];
        iOffset += iCount;
				{
          if (p_iIndex < iOffset)
          {
            int iChamberIndex = p_iIndex - (iOffset - iCount);
            double dPosition = (m_oDataSource.Layout.InterProfilePositionOffset[eProfileTypeByIndex] + 0.0) * (iChamberIndex - iCount / 2);
            return new ProfileData(m_oDataSource, DataType, eProfileTypeByIndex, (float)dPosition);
          }
				}
				#endregion

          #region get center up-right diagonal profile
          eProfileTypeByIndex = mimenixDetectorProfileDirections.TL_GR;
          iOffset += 1;
          if (p_iIndex < iOffset)
            return new ProfileData(m_oDataSource, DataType, eProfileTypeByIndex, 0);
          #endregion

          #region get center left-down diagonal profile
          eProfileTypeByIndex = mimenixDetectorProfileDirections.TR_GL;
          iOffset += 1;
          if (p_iIndex < iOffset)
            return new ProfileData(m_oDataSource, DataType, eProfileTypeByIndex, 0);
          #endregion

          // HorizontalVertical ends after the two center diagonals.
          if (m_eProfilesType != mimenixDetectorProfilesType.AdditionalDiagonals)
            throw new ArgumentOutOfRangeException();


          #region get off-center table left-bottom diagonal profiles
          eProfileTypeByIndex = mimenixDetectorProfileDirections.TL_GR;
          // The center diagonal was already returned above, so one profile fewer remains for this
          // direction.
          iCount = m_oDataSource.Layout.ProfilesCount[eProfileTypeByIndex] - 1;
          iOffset += iCount;
          if (p_iIndex < iOffset)
          {
            int iChamberIndex = p_iIndex - (iOffset - iCount);

            // For example, 5 diagonal profiles leave 4 here. Indices 0..3 become 0, 1, 3, 4 and,
            // with iCount / 2 = 2, give offsets of −2, −1, +1 and +2 spacings.
            if (iChamberIndex >= m_oDataSource.Layout.ProfilesCount[eProfileTypeByIndex] / 2) iChamberIndex++; // skip the center profile, because the iterator starts in the left-bottom corner and goes up to the right

            double dPosition = m_oDataSource.Layout.InterProfilePositionOffset[eProfileTypeByIndex] * (iChamberIndex - iCount / 2);
            return new ProfileData(m_oDataSource, DataType, eProfileTypeByIndex, (float)dPosition);
          }
          #endregion

          #region get off-center table bottom-right diagonal profiles
          eProfileTypeByIndex = mimenixDetectorProfileDirections.TR_GL;
          iCount = m_oDataSource.Layout.ProfilesCount[eProfileTypeByIndex] - 1;
          iOffset += iCount;
          if (p_iIndex < iOffset)
          {
            int iChamberIndex = p_iIndex - (iOffset - iCount);

            // The center profile is skipped here in the same way as for the other diagonal
            // direction.
            if (iChamberIndex >= m_oDataSource.Layout.ProfilesCount[eProfileTypeByIndex] / 2) iChamberIndex++; // skip the center profile, because the iterator starts in the left-bottom corner and goes up to the right

            double dPosition = m_oDataSource.Layout.InterProfilePositionOffset[eProfileTypeByIndex] * (iChamberIndex - iCount / 2);
            return new ProfileData(m_oDataSource, DataType, eProfileTypeByIndex, (float)dPosition);
          }
          #endregion

        // The index lies beyond the last off-center diagonal.
        throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Gets the <see cref="mimenixDetectorKey"/> of the detector from which the profiles are originating.
		/// </summary>
		/// <value>The detector key.</value>
    public mimenixDetectorKey DetectorKey
    {
			get { return m_oDataSource.DetectorKey;}
		}

    /// <summary>
    /// Gets the detector unit of this data.
    /// </summary>
    /// <value>The detector unit.</value>
    public mimenixDetectorUnit Unit
    {
      get { return Conversion.GetUnit(DataType, m_oDataSource.MeasPreset); }
    }

    /// <summary>
    /// Gets the detector data type.
    /// </summary>
    /// <value>The detector data type.</value>
    public mimenixDetectorDataTypes DataType { get; private set; }
    
    /// <summary>
    /// Gets the <see cref="mimenixDetectorMeasMode"/> of the detector from which the profiles are originating.
    /// </summary>
    /// <value>The measurement mode.</value>
    public mimenixDetectorMeasMode MeasMode
		{
      get { return m_oDataSource.MeasMode;}
		}

    /// <summary>
    /// Gets the measurement preset of the measurement during which the profile data was taken.
    /// </summary>
    /// <value>The measurement preset.</value>
    public mimenixDetectorMeasPreset MeasPreset
    {
      get { return m_oDataSource.MeasPreset; }
    }
		#endregion

		#region IEnumerable< IProfileData > Members
		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> object that can be used to iterate through the collection.
		/// </returns>
    public IEnumerator<IProfileData> GetEnumerator()
    {
      // Count and each profile are recomputed on every step, and every profile is a new
      // ProfileData.
      for (int i = 0; i < Count; i++)
        yield return this[i];
    }
		#endregion

		#region IEnumerable Members
		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
		/// </returns>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
		#endregion
	}
}
