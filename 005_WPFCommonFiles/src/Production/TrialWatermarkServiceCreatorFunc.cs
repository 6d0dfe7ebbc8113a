/*
 * Delegate that builds an ITrialWatermarkService from a given Type.
 */
using System;

namespace WPFCommonFiles.Production;

public delegate ITrialWatermarkService TrialWatermarkServiceCreatorFunc(Type type);
