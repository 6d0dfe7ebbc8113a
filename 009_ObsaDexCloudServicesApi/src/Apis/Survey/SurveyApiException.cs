/*
 * Exception type whose three constructors forward an optional message and inner exception
 * unchanged to System.Exception.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Survey;

public class SurveyApiException : Exception
{
    public SurveyApiException() { }

    public SurveyApiException(string? message) : base(message) { }

    public SurveyApiException(string? message, Exception? inner)
        : base(message, inner) { }
}
