/*
 * Defines the read contract for TrackIt parameter data: a settable database string, a parameter
 * count, the full parameter list, and predicate-filtered lists of parameters, possible values,
 * applications, application settings and units.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Database.TrackItParameter
{
    public interface IDatabaseInterface
    {
        string TrackItParametersDatabase { get; set; }

        int GetTrackItParameterCount();

        IList<Tables.TrackItParameter> GetTrackItParameters();

        /// <summary>
        /// Filters are expression trees rather than delegates, so an implementation can inspect or
        /// translate them instead of only invoking them.
        /// </summary>
        IList<Tables.TrackItParameter> GetTrackItParameters(Expression<Func<Tables.TrackItParameter, bool>> p_oPredicate);

        IList<TrackItPossibleValue> GetTrackItPossibleValues(Expression<Func<TrackItPossibleValue, bool>> p_oPredicate);

        IList<TrackItApplication> GetTrackItApplications(Expression<Func<TrackItApplication, bool>> p_oPredicate);

        IList<TrackItApplicationSetting> GetTrackItApplicationSettings(Expression<Func<TrackItApplicationSetting, bool>> p_oPredicate);

        IList<TrackItUnit> GetTrackItUnits(Expression<Func<TrackItUnit, bool>> p_oPredicate);
    }
}
