/*
 * Turns the program's analytics events into funnel events and hands each one to an accumulating
 * HTTP sender. Send reads the elapsed time once per call and switches on the event's runtime type.
 * Each branch builds a FunnelEvent through FunnelEventBuilder, stamped with the user, session and
 * application identifiers fixed at construction, then passes it to SendEvent. Main-window click
 * events go through SendMainWindowEvent, which picks a label and optional parameters. Editor
 * events take their names from CreateNameByType. Unrecognised types are not sent, and Send returns
 * false for them so the caller can tell the event was not handled.
 */
using System;
using System.Dynamic;
using Analytics.Common;
using Analytics.Events.Common;
using Analytics.Events.Common.RollExperimentEvent;
using Analytics.Events.FAC;
using Analytics.Events.FVD;
using Analytics.Events.FVD.PremiumPack;
using Analytics.Events.FVC;
using Analytics.Events.FVC.MainWindowEvents;
using Analytics.UserBehaviour;
using static Analytics.Events.FVC.MainWindowEvents.MainWindowEvents;
using Editor = Analytics.Events.FVC.Editor;
using SplitTests = Analytics.Events.FVC.SplitTests;

namespace Analytics.Funnels
{
    /// <summary>
    /// Implements IAnalyticsSender. Its only state is the readonly set of collaborators and
    /// identifiers given to the constructor, so one instance can be reused for every event of a
    /// session.
    /// </summary>
    public class FunnelEventSender : IAnalyticsSender
    {
        /// <summary>
        /// Every built event leaves through this sender. SendEvent passes along its two flags,
        /// which ask for immediate and for synchronous dispatch, unchanged.
        /// </summary>
        private readonly AccumulativeHttpSender _accumulativeHttpSender;
        /// <summary>
        /// These three identifiers go to FunnelEventBuilder.Create in every branch, so each event
        /// sent by one instance carries the same user, session and application.
        /// </summary>
        private readonly string _userId;
        private readonly string _sessionId;
        private readonly string _application;
        /// <summary>
        /// Read once at the start of each Send call. Its millisecond value is the timestamp given
        /// to WithElapsedTime.
        /// </summary>
        private readonly IElapsedTimer _elapsedTimer;

        /// <summary>
        /// Stores its arguments without checks. A null timer only fails when Send first reads it,
        /// and a null HTTP sender only fails when SendEvent first forwards to it.
        /// </summary>
        public FunnelEventSender(AccumulativeHttpSender accumulativeHttpSender, string userId, string sessionId,
                                 string application, IElapsedTimer elapsedTimer)
        {
            _accumulativeHttpSender = accumulativeHttpSender;
            _userId = userId;
            _sessionId = sessionId;
            _application = application;
            _elapsedTimer = elapsedTimer;
        }

        #region IAnalyticsSender Members

        /// <summary>
        /// A switch on the runtime type runs the first case whose type pattern matches; the
        /// compiler rejects a case that an earlier one already fully covers. Each recognised branch
        /// sends at most one funnel event and then breaks to the shared return true. The default
        /// branch sends nothing and returns false. Adding a new event type means adding a case
        /// here, or in SendMainWindowEvent for main-window clicks; otherwise it is silently
        /// reported as unhandled.
        /// </summary>
        public bool Send(IEvent @event)
        {
            // Read before the switch, so even an unrecognised event advances the read. Every event
            // built in this call shares this one value, except the FVC start-session branch, which
            // adjusts it.
            long elapsedTime = _elapsedTimer.GetElapsedMillis();

            switch (@event)
            {
                // The experiment's parameters are passed through as the event holds them. The
                // one-argument WithParameters overload is used, so no parameters version is given
                // here.
                case RollExperimentEvent rollExperimentEvent:
                    SendEvent(
                        FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                          .WithName("Roll Experiment")
                                          .WithParameters(rollExperimentEvent.Parameters)
                                          .WithElapsedTime(elapsedTime));
                    break;

                // Built the same way as the roll-experiment event; only the name differs.
                case ForcedExperimentEvent forcedExperimentEvent:
                    SendEvent(
                        FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                          .WithName("Forced Experiment")
                                          .WithParameters(forcedExperimentEvent.Parameters)
                                          .WithElapsedTime(elapsedTime));
                    break;

                // Passes sendRightNow as true but leaves sendSynchronously false. This event is
                // pushed out without waiting for the accumulated batch, but the call does not ask
                // to block. Its parameters carry the event's own ParametersVersion rather than a
                // fixed number.
                case ApplicationOpenedEvent appOpenedEvent:
                    SendEvent(
                        FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                          .WithName("Open Application")
                                          .WithLabel(appOpenedEvent.Label)
                                          .WithElapsedTime(elapsedTime)
                                          .WithParameters(appOpenedEvent.Parameters, appOpenedEvent.ParametersVersion),
                        true);
                    break;
                // The label joins a fixed prefix and the window name, so a window named "Settings"
                // gives "Focus Settings". The parameters are an empty anonymous object sent with
                // version 2.
                case WindowLostFocusEvent windowLostFocus:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Lost")
                                                .WithLabel($"Focus {windowLostFocus.WindowName}")
                                                .WithParameters(new
                                                                {
                                                                },
                                                                2)
                                                .WithElapsedTime(elapsedTime));
                    break;
                // Moves the timestamp back by the event's age so it marks when the session
                // started, not when this call runs. Example: the timer reads 10,000 ms and the
                // event was created 3,000 ms ago, giving 7,000. DateTime.Now is local time, and
                // the cast to long drops fractional milliseconds. An event created after now would
                // push the value above the timer reading.
                case FvcStartSessionEvent fvcStartSessionEvent:
                    long fvcSessionStart = elapsedTime -
                                           (long)(DateTime.Now - fvcStartSessionEvent.CreationDateTime).
                                                           TotalMilliseconds;
                    SendEvent(
                        FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                          .WithName("Start Session")
                                          .WithParameters(fvcStartSessionEvent.Parameters)
                                          .WithElapsedTime(fvcSessionStart));
                    break;
                // The discard pattern matches on type only, because nothing from the event is
                // needed. The label and the empty version-2 parameters are fixed.
                case ShowMainWindowFirstTimeEvent _:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Show")
                                                .WithLabel("MainWindowFirstTimePerSession")
                                                .WithParameters(new
                                                                {
                                                                },
                                                                2)
                                                .WithElapsedTime(elapsedTime));
                    break;
                // The anonymous object takes its property names from the event's Format and From
                // members, so the sent parameters are named Format and From.
                case ClickConvertToButtonEvent clickConvertToButtonEvent:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Click")
                                                .WithLabel("Convert to")
                                                .WithParameters(new
                                                                {
                                                                    clickConvertToButtonEvent.Format,
                                                                    clickConvertToButtonEvent.From
                                                                },
                                                                2)
                                                .WithElapsedTime(elapsedTime));
                    break;

                // Both flags are true, asking the accumulative sender to dispatch at once and
                // synchronously. The crash branch and the FVD close branch pass the same two
                // flags.
                case CloseApplicationEvent _:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Close Application")
                                                .WithElapsedTime(elapsedTime),
                              true,
                              true);
                    break;
                // Same flags as closing the application, so a crash report is not left waiting in
                // the batch.
                case CrashSessionEvent _:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Crash Application")
                                                .WithElapsedTime(elapsedTime),
                              true,
                              true);
                    break;
                // An ExpandoObject lets the Location property be added only when it exists. An
                // anonymous type always has all of its members.
                case ShowPackOfferEvent showPackOffer:
                    dynamic packParameters = new ExpandoObject();
                    // The "Forced" suffix is added straight after the pack name with no separator.
                    // PackName "Gold" gives "Offer::GoldForced" when forced, and "Offer::Gold"
                    // when not.
                    packParameters.Label = $"Offer::{showPackOffer.PackName}{(showPackOffer.IsForced ? "Forced" : string.Empty)}";
                    // When Location is null the property is left out entirely, rather than being
                    // sent as a null value.
                    if (showPackOffer.Location != null)
                    {
                        packParameters.Location = showPackOffer.Location;
                    }
                    // Because packParameters is dynamic, this whole call chain, including
                    // SendEvent, is bound at run time against the ExpandoObject's actual type.
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Show offer")
                                                .WithParameters(packParameters)
                                                .WithElapsedTime(elapsedTime));
                    break;
                // Interpolation turns PaymentSystemTwoLetters and OfferType into strings, so a
                // null member becomes an empty string. Location, PaymentSessionId and Duration
                // keep their own types, and a null among them stays null.
                case SuccessInAppLoadingEvent successInAppLoadingEvent:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Show Checkout")
                                                .WithParameters(new
                                                                {
                                                                    CommandName =
                                                                        $"Click button::{successInAppLoadingEvent.PackType}",
                                                                    PaymentSystemTwoLetters =
                                                                        $"{successInAppLoadingEvent.PaymentSystemTwoLetters}",
                                                                    OfferType = $"{successInAppLoadingEvent.OfferType}",
                                                                    successInAppLoadingEvent.Location,
                                                                    successInAppLoadingEvent.PaymentSessionId,
                                                                    successInAppLoadingEvent.Duration
                                                                })
                                                .WithElapsedTime(elapsedTime));
                    break;

                // The parameters come from CreateParameters, which adds Location and
                // PaymentSessionId only when they are present.
                case ClickPaymentButtonEvent clickPaymentButtonEvent:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Execute command")
                                                .WithParameters(CreateParameters(clickPaymentButtonEvent))
                                                .WithElapsedTime(elapsedTime));
                    break;

                // A FileId that is null, empty or only whitespace counts as absent. For example, "
                // " is treated like null.
                case ItemAddedSuccessEvent itemAddedSuccessEvent:
                    bool isWithId = !string.IsNullOrWhiteSpace(itemAddedSuccessEvent.FileId);
                    object itemAddedParameters;
                    // Two anonymous shapes are needed because a property cannot be left out
                    // conditionally. The version number passed below follows the shape: 3 when
                    // FileId is included, 2 when only Type is.
                    if (!isWithId)
                    {
                        itemAddedParameters = new
                                              {
                                                  Type = itemAddedSuccessEvent.Type.ToAnalyticsString()
                                              };
                    }
                    else
                    {
                        itemAddedParameters = new
                                              {
                                                  FileId = itemAddedSuccessEvent.FileId,
                                                  Type = itemAddedSuccessEvent.Type.ToAnalyticsString()
                                              };
                    }
                    // The label comes from the event's Source and the name is fixed as "Add item".
                    // The version argument must stay in step with the shape chosen above.
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Add item")
                                                .WithLabel(itemAddedSuccessEvent.Source.ToAnalyticsString())
                                                .WithParameters(itemAddedParameters, isWithId ? 3 : 2)
                                                .WithElapsedTime(elapsedTime));
                    break;
                // Mirrors the success branch: the same FileId test and the same version rule, 3
                // with an id and 2 without. It is reported as showing the add-file error
                // notification.
                case ItemAddedFailedEvent itemAddedFailedEvent:
                    bool isAddedFailedWithId = !string.IsNullOrWhiteSpace(itemAddedFailedEvent.FileId);
                    object addedFailedParameters;
                    if (!isAddedFailedWithId)
                    {
                        addedFailedParameters = new
                                                {
                                                    Type = itemAddedFailedEvent.Type.ToAnalyticsString()
                                                };
                    }
                    else
                    {
                        addedFailedParameters = new
                                                {
                                                    FileId = itemAddedFailedEvent.FileId,
                                                    Type = itemAddedFailedEvent.Type.ToAnalyticsString()
                                                };
                    }
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Show")
                                                .WithLabel("AddFileErrorNotification")
                                                .WithParameters(addedFailedParameters, isAddedFailedWithId ? 3 : 2)
                                                .WithElapsedTime(elapsedTime));
                    break;
                // This branch and the format-properties and conversion-window branches after it
                // use version 2 with a single FormatName parameter. Only the name and the label
                // differ between them.
                case FormatPropertiesWindowShownEvent formatPropertiesWindowShown:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Show")
                                                .WithLabel("FormatPropertiesWindow")
                                                .WithParameters(new
                                                                {
                                                                    FormatName = formatPropertiesWindowShown.Format
                                                                },
                                                                2)
                                                .WithElapsedTime(elapsedTime));
                    break;
                // Closing the format properties window is sent as a "Click", not a "Close", with
                // the format name.
                case FormatPropertiesWindowClosedEvent formatPropertiesWindowClosed:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Click")
                                                .WithLabel("FormatPropertiesWindowClose")
                                                .WithParameters(new
                                                                {
                                                                    FormatName = formatPropertiesWindowClosed.Format
                                                                },
                                                                2)
                                                .WithElapsedTime(elapsedTime));
                    break;
                // The same label is sent again by the RemoveBrandingOutputFormShownEvent branch,
                // under the name "Show". Only the event name separates a click on the button from
                // the button being shown.
                case RemoveBrandingButtonOnFormatPropertiesWindowClickEvent
                    removeBrandingButtonOnFormatPropertiesWindowClick:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Click")
                                                .WithLabel("FormatPropertiesWindowRemoveLogoButton")
                                                .WithParameters(new
                                                                {
                                                                    FormatName =
                                                                        removeBrandingButtonOnFormatPropertiesWindowClick
                                                                           .Format
                                                                },
                                                                2)
                                                .WithElapsedTime(elapsedTime));
                    break;
                // A click on the convert button inside the format properties window, with the
                // selected format name and version 2.
                case ConvertButtonOnFormatPropertiesWindowClickEvent convertButtonOnFormatPropertiesWindowClick:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Click")
                                                .WithLabel("FormatPropertiesWindowConvertButton")
                                                .WithParameters(new
                                                                {
                                                                    FormatName =
                                                                        convertButtonOnFormatPropertiesWindowClick.Format
                                                                },
                                                                2)
                                                .WithElapsedTime(elapsedTime));
                    break;
                // Clicks in the conversion window, such as this one and the play button below,
                // still report the format under the FormatName parameter.
                case ShowFileInFolderClickEvent showFileInFolderClick:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Click")
                                                .WithLabel("ConversionWindowShowInFolderButton")
                                                .WithParameters(new
                                                                {
                                                                    FormatName = showFileInFolderClick.Format
                                                                },
                                                                2)
                                                .WithElapsedTime(elapsedTime));
                    break;
                // Same shape as the show-in-folder click; only the label differs.
                case PlayConvertedFileClickEvent playConvertedFileClick:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Click")
                                                .WithLabel("ConversionWindowPlayConvertedButton")
                                                .WithParameters(new
                                                                {
                                                                    FormatName = playConvertedFileClick.Format
                                                                },
                                                                2)
                                                .WithElapsedTime(elapsedTime));
                    break;
                // This branch and the next two cover the three ways out of the logo notification
                // popup: convert without logo, continue with logo, or close. All use the Click
                // name and version 2.
                case ClickRemoveBrandingOnRemoveBrandingPopupEvent clickRemoveBrandingOnRemoveBrandingPopup:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Click")
                                                .WithLabel("LogoNotificationPopupConvertWithoutLogo")
                                                .WithParameters(new
                                                                {
                                                                    FormatName =
                                                                        clickRemoveBrandingOnRemoveBrandingPopup.Format
                                                                },
                                                                2)
                                                .WithElapsedTime(elapsedTime));
                    break;
                // Continuing with the logo, reported with the same FormatName parameter as the
                // other popup choices.
                case ClickContinueOnRemoveBrandingPopupEvent clickContinueOnRemoveBrandingPopup:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Click")
                                                .WithLabel("LogoNotificationPopupContinueWithLogo")
                                                .WithParameters(new
                                                                {
                                                                    FormatName =
                                                                        clickContinueOnRemoveBrandingPopup.Format
                                                                },
                                                                2)
                                                .WithElapsedTime(elapsedTime));
                    break;
                // Closing the popup is reported as a Click, matching the two button choices above.
                case CloseRemoveBrandingPopupEvent closeRemoveBrandingPopup:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Click")
                                                .WithLabel("LogoNotificationPopupClose")
                                                .WithParameters(new
                                                                {
                                                                    FormatName = closeRemoveBrandingPopup.Format
                                                                },
                                                                2)
                                                .WithElapsedTime(elapsedTime));
                    break;

                // Every main-window event type derived from BaseEvent lands here. Subtypes that
                // SendMainWindowEvent does not list are dropped there without sending, yet Send
                // still returns true for them.
                case MainWindowEvents.BaseEvent mainWindowEvents:
                    SendMainWindowEvent(mainWindowEvents, elapsedTime);
                    break;

                // From here on, the FormatName branches call the one-argument WithParameters.
                // Unlike the earlier format branches, they pass no version 2.
                case ConversionCompleteNotificationShowEvent conversionCompleteNotificationShow:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Show")
                                                .WithLabel("ConversionCompleteNotification")
                                                .WithParameters(new
                                                                {
                                                                    FormatName = conversionCompleteNotificationShow.Format
                                                                })
                                                .WithElapsedTime(elapsedTime));
                    break;
                case ConversionWindowShowEvent conversionWindowShow:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Show")
                                                .WithLabel("ConversionWindow")
                                                .WithParameters(new
                                                                {
                                                                    FormatName = conversionWindowShow.Format
                                                                })
                                                .WithElapsedTime(elapsedTime));
                    break;
                // The no-input-files notification also carries a format name, sent with the
                // one-argument parameters overload.
                case NoInputFilesNotificationShowEvent noInputFilesNotificationShow:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Show")
                                                .WithLabel("NoInputFilesNotification")
                                                .WithParameters(new
                                                                {
                                                                    FormatName = noInputFilesNotificationShow.Format
                                                                })
                                                .WithElapsedTime(elapsedTime));
                    break;
                // This branch and the cancel branch below differ only in label. Both describe
                // leaving the conversion window while a conversion is interrupted.
                case ConversionWindowCloseWithConversionInterruptionClickEvent
                    conversionWindowCloseWithConversionInterruptionClick:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Click")
                                                .WithLabel("ConversionWindowCloseWithConversionInterruption")
                                                .WithParameters(new
                                                                {
                                                                    FormatName =
                                                                        conversionWindowCloseWithConversionInterruptionClick
                                                                           .Format
                                                                })
                                                .WithElapsedTime(elapsedTime));
                    break;
                case ConversionWindowCancelWithConversionInterruptionClickEvent
                    conversionWindowCancelWithConversionInterruptionClick:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Click")
                                                .WithLabel("ConversionWindowCancelWithConversionInterruption")
                                                .WithParameters(new
                                                                {
                                                                    FormatName =
                                                                        conversionWindowCancelWithConversionInterruptionClick
                                                                           .Format
                                                                })
                                                .WithElapsedTime(elapsedTime));
                    break;
                // Pause and resume clicks are sent as two separate labels, not as one label with a
                // state parameter.
                case ConversionWindowPauseClickEvent conversionWindowPauseClick:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Click")
                                                .WithLabel("ConversionWindowPause")
                                                .WithParameters(new
                                                                {
                                                                    FormatName = conversionWindowPauseClick.Format
                                                                })
                                                .WithElapsedTime(elapsedTime));
                    break;
                case ConversionWindowResumeClickEvent conversionWindowResumeClick:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Click")
                                                .WithLabel("ConversionWindowResume")
                                                .WithParameters(new
                                                                {
                                                                    FormatName = conversionWindowResumeClick.Format
                                                                })
                                                .WithElapsedTime(elapsedTime));
                    break;
                // Showing the logo notification popup; the click branches above report what the
                // user chose in it.
                case ShowRemoveBrandingPopupEvent showRemoveBrandingPopup:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Show")
                                                .WithLabel("LogoNotificationPopup")
                                                .WithParameters(new
                                                                {
                                                                    FormatName = showRemoveBrandingPopup.Format
                                                                })
                                                .WithElapsedTime(elapsedTime));
                    break;
                // Reuses the label of the remove-logo button click but with the name "Show", so
                // funnel queries must filter on the name as well.
                case RemoveBrandingOutputFormShownEvent removeBrandingOutputFormShown:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Show")
                                                .WithLabel("FormatPropertiesWindowRemoveLogoButton")
                                                .WithParameters(new
                                                                {
                                                                    FormatName = removeBrandingOutputFormShown.Format
                                                                })
                                                .WithElapsedTime(elapsedTime));
                    break;
                case ConversionFailedNotificationShowEvent conversionFailedNotificationShow:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName("Show")
                                                .WithLabel("ConversionFailedNotification")
                                                .WithParameters(new
                                                                {
                                                                    FormatName = conversionFailedNotificationShow.Format
                                                                })
                                                .WithElapsedTime(elapsedTime));
                    break;
                // The label depends on ToEnable: true gives "Join ToEnable", false gives "Join
                // ToDisable".
                case JoinEvent joinEvent:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Click")
                        .WithLabel("Join " + (joinEvent.ToEnable ? "ToEnable" : "ToDisable"))
                        .WithElapsedTime(elapsedTime));
                    break;
                // The key-activation branches that follow send only a name and a label, with no
                // parameters. The name, such as Show, Click, Close or Start, carries the kind of
                // step.
                case ShowInsertKeyWindowEvent _:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Show")
                        .WithLabel("InsertKeyWindow")
                        .WithElapsedTime(elapsedTime));
                    break;
                // The click and the close on the insert-key window share one label and differ only
                // by name.
                case InsertKeyWindowWithKeyEvent _:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Click")
                        .WithLabel("InsertKeyWindowWithKey")
                        .WithElapsedTime(elapsedTime));
                    break;
                case InsertKeyWindowWithKeyClosedEvent _:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Close")
                        .WithLabel("InsertKeyWindowWithKey")
                        .WithElapsedTime(elapsedTime));
                    break;
                case KeyActivationLoadingWindowShowEvent _:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Show")
                        .WithLabel("KeyActivationLoadingWindow")
                        .WithElapsedTime(elapsedTime));
                    break;
                // Showing and clicking the success window likewise share one label, told apart by
                // name.
                case KeyActivationSuccessWindowShowEvent _:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Show")
                        .WithLabel("KeyActivationSuccessWindow")
                        .WithElapsedTime(elapsedTime));
                    break;
                case KeyActivationSuccessWindowClickEvent _:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Click")
                        .WithLabel("KeyActivationSuccessWindow")
                        .WithElapsedTime(elapsedTime));
                    break;
                // The start of the key activation process, sent with the name "Start".
                case KeyActivationProcessStartedEvent _:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Start")
                        .WithLabel("KeyActivationProcess")
                        .WithElapsedTime(elapsedTime));
                    break;
                case VideoPreviewEditorButtonClickEvent _:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Click")
                        .WithLabel("VideoPreviewEditorButton")
                        .WithElapsedTime(elapsedTime));
                    break;
                // The success case sends no parameters. The failure case below adds the event's
                // AdditionalInfo as its only parameter.
                case FileInfoStatisticsReceivedEvents.ReceivedSuccessfullyEvent _:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("GetFileInfo")
                        .WithLabel("ReceivedSuccessfully")
                        .WithElapsedTime(elapsedTime));
                    break;
                case FileInfoStatisticsReceivedEvents.ReceivedWithFailEvent receivedWithFailEvent:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("GetFileInfo")
                        .WithLabel("ReceivedWithFail")
                        .WithParameters(new {AdditionalInfo = receivedWithFailEvent.AdditionalInfo})
                        .WithElapsedTime(elapsedTime));
                    break;
                case ShowSurveyAfterOfferEvent _:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Show")
                        .WithLabel("SurveyAfterOffer")
                        .WithElapsedTime(elapsedTime));
                    break;
                // The chosen survey variant is put into the label, not into parameters. A variant
                // "TooExpensive" gives "SurveyAfterOffer_TooExpensive".
                case OkSurveyButtonClickedEvent okSurveyButton:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Click")
                        .WithLabel($"SurveyAfterOffer_{okSurveyButton.SelectedVariant}")
                        .WithElapsedTime(elapsedTime));
                    break;
                case CloseSurveyButtonClickedEvent _:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Close")
                        .WithLabel("SurveyAfterOffer")
                        .WithElapsedTime(elapsedTime));
                    break;
                // The three login branches share one name. LoginType names the method, and
                // EmailState comes from the event's EmailCollected flag.
                case SplitTests.EmailCollectingSoft.GoogleLogin googleLogin:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Startup_collecting_email")
                        .WithParameters(new {LoginType = "google_login", EmailState = googleLogin.EmailCollected ? "with_email" : "without_email"})
                        .WithElapsedTime(elapsedTime));                    
                    break;
                case SplitTests.EmailCollectingSoft.FacebookLogin facebookLogin:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Startup_collecting_email")
                        .WithParameters(new {LoginType = "facebook_login", EmailState = facebookLogin.EmailCollected ? "with_email" : "without_email"})
                        .WithElapsedTime(elapsedTime));                    
                    break;
                // An email login carries no flag, and its EmailState is always "with_email".
                case SplitTests.EmailCollectingSoft.EmailLogin _:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Startup_collecting_email")
                        .WithParameters(new { LoginType = "user_email", EmailState = "with_email" })
                        .WithElapsedTime(elapsedTime));                    
                    break;
                // These editor types share one branch. The name is built from the runtime type by
                // CreateNameByType, and no label or parameters are sent. Since the case labels use
                // discards, the original @event is passed to CreateNameByType.
                case Editor.OpenWindow _:
                case Editor.CloseWindow _:
                case Editor.CancelCommand _:
                case Editor.DeleteIntervalCommand _:
                case Editor.EndCutCommand _:
                case Editor.RotateRightCommand _:
                case Editor.RotateLeftCommand _:
                case Editor.StartCutCommand _:
                case Editor.SubtitlesPackComingSoonCommand _:
                case Editor.ToEndCutCommand _:
                case Editor.ToStartCutCommand _:
                case Editor.UndoCommand _:
                case Editor.UserPerformActionCommand _:
                case Editor.RedoCommand _:
                case Editor.FlipHorCommand _:
                case Editor.FlipVerCommand _:
                case Editor.UndoSelectCommand _:
                case Editor.Play _:
                case Editor.Pause _:
                case Editor.StepBegin _:
                case Editor.StepEnd _:
                case Editor.SceneSearchStart _:
                case Editor.SceneSearchStop _:
                case Editor.Mute _:
                case Editor.Stop _:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName(CreateNameByType(@event))
                                                .WithElapsedTime(elapsedTime));
                    break;
                // OkCommand is kept apart from the other editor types because it carries an
                // Action, which becomes the label.
                case Editor.OkCommand okCommand:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                                .WithName(CreateNameByType(okCommand))
                                                .WithLabel(okCommand.Action)
                                                .WithElapsedTime(elapsedTime));
                    break;
                // Both FVD offer branches share the name and label. Only the fixed VersionName
                // parameter, "Premium" or "RemoveBranding", tells them apart.
                case FvdShowOfferEvent _:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Show")
                        .WithLabel("Purchase offer")
                        .WithParameters(new { VersionName = "Premium" })
                        .WithElapsedTime(elapsedTime));
                    break;
                case FvdShowRemoveBrandingOfferEvent _:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Show")
                        .WithLabel("Purchase offer")
                        .WithParameters(new { VersionName = "RemoveBranding" })
                        .WithElapsedTime(elapsedTime));
                    break;
                // The event's PackName is sent under the parameter name PackType. PaymentType and
                // PaySystem keep their own names.
                case FvdClickPayOnPaymentButtonEvent fvdClickPayOnPaymentButtonEvent:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Click")
                        .WithLabel("Payment system")
                        .WithParameters(new
                        {
                            PackType = fvdClickPayOnPaymentButtonEvent.PackName,
                            fvdClickPayOnPaymentButtonEvent.PaymentType,
                            fvdClickPayOnPaymentButtonEvent.PaySystem
                        })
                        .WithElapsedTime(elapsedTime));
                    break;
                // Unlike the FVC start-session branch, this one uses the timer value as it is,
                // without subtracting the event's age.
                case FvdStartSessionEvent fvdStartSessionEvent:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Start Session")
                        .WithParameters(fvdStartSessionEvent.Parameters)
                        .WithElapsedTime(elapsedTime));
                    break;
                // Sent with both flags true, like the FVC close and crash events.
                case FvdCloseApplicationEvent _:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Close Application")
                        .WithElapsedTime(elapsedTime),
                        true,
                        true);
                    break;
                case AddUrlToDownloadEvent addUrlToDownloadEvent:
                    // IsValidLink is a nullable bool. When it has no value, nothing is sent, but
                    // the break still leads to Send returning true.
                    if (addUrlToDownloadEvent.IsValidLink == null)
                        break;
                    // Validity is sent as 1 or 0, not as a boolean. The URL and the video count
                    // are passed as the event holds them.
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Add link")
                        .WithParameters(new
                        {
                            Valid = addUrlToDownloadEvent.IsValidLink.Value ? 1 : 0,
                            addUrlToDownloadEvent.Url,
                            addUrlToDownloadEvent.VideoCount
                        })
                        .WithElapsedTime(elapsedTime));
                    break;
                // The start and the finish of a single video download send the same four
                // parameters. Only the name tells them apart.
                case StartDownloadEvent startDownloadEvent:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Start video download")
                        .WithParameters(new
                        {
                            startDownloadEvent.Format,
                            startDownloadEvent.Size,
                            startDownloadEvent.Duration,
                            startDownloadEvent.VideoQuality
                        })
                        .WithElapsedTime(elapsedTime));
                    break;
                case FvdVideoDownloadEvent downloadEvent:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Video download")
                        .WithParameters(new
                        {
                            downloadEvent.Format,
                            downloadEvent.Size,
                            downloadEvent.Duration,
                            downloadEvent.VideoQuality
                        })
                        .WithElapsedTime(elapsedTime));
                    break;
                // The playlist branches add CountVideo to the same four download parameters. Start
                // and finish again differ only by name.
                case StartPlaylistDownloadEvent startPlaylist:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Start playlist download")
                        .WithParameters(new
                        {
                            startPlaylist.Format,
                            startPlaylist.Size,
                            startPlaylist.Duration,
                            startPlaylist.VideoQuality,
                            startPlaylist.CountVideo
                        })
                        .WithElapsedTime(elapsedTime));
                    break;
                case StopPlaylistDownloadEvent downloadPlaylist:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Playlist download")
                        .WithParameters(new
                        {
                            downloadPlaylist.Format,
                            downloadPlaylist.Size,
                            downloadPlaylist.Duration,
                            downloadPlaylist.VideoQuality,
                            downloadPlaylist.CountVideo
                        })
                        .WithElapsedTime(elapsedTime));
                    break;
                // Unlike the ShowPackOfferEvent branch, this label never gets a "Forced" suffix
                // and has no Location. PackName "Infinite" gives "Offer::Infinite".
                case InfinitePackShowOfferEvent infinitePackOffer:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Show offer")
                        .WithParameters(new
                        {
                            Label =  $"Offer::{infinitePackOffer.PackName}"
                        })
                        .WithElapsedTime(elapsedTime));
                    break;
                // These two fixed-parameter branches differ only in TypeOfOffer, "OneYear" or
                // "Unlimited". Note that the key is TypeOfOffer here but OfferType in the Show
                // Checkout branch.
                case InfinitePackPayPalOneYearClickEvent _:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Execute command")
                        .WithParameters(new {CommandName = "Click button::Infinite", PaymentSystemTwoLetters = "PP", TypeOfOffer = "OneYear"})
                        .WithElapsedTime(elapsedTime));
                    break;
                case InfinitePackPayPalUnlimitedClickEvent _:
                    SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                        .WithName("Execute command")
                        .WithParameters(new {CommandName = "Click button::Infinite", PaymentSystemTwoLetters = "PP", TypeOfOffer = "Unlimited"})
                        .WithElapsedTime(elapsedTime));
                    break;
                // Nothing is built or sent for an unrecognised type. False tells the caller this
                // sender did not handle it.
                default:
                    return false;
            }
            // Reached by every matched case, including the ones that chose not to send, such as a
            // link with unknown validity or an unlisted main-window subtype.
            return true;
        }

        /// <summary>
        /// Builds the "Execute command" parameters as an ExpandoObject, so that Location and
        /// PaymentSessionId appear only when present. Label, PaymentSystem and Pack are always set.
        /// Pack takes the event's OfferType. The return type is object, so the WithParameters call
        /// in Send is bound statically.
        /// </summary>
        private object CreateParameters(ClickPaymentButtonEvent clickPaymentButtonEvent)
        {
            dynamic shownPaymentButtonParameters = new ExpandoObject();
            // PackName "Gold" gives the label "Click button::Gold".
            shownPaymentButtonParameters.Label = $"Click button::{clickPaymentButtonEvent.PackName}";
            shownPaymentButtonParameters.PaymentSystem = clickPaymentButtonEvent.PaymentSystem;
            shownPaymentButtonParameters.Pack = clickPaymentButtonEvent.OfferType;
            if (clickPaymentButtonEvent.Location != null)
            {
                shownPaymentButtonParameters.Location = clickPaymentButtonEvent.Location;
            }
            // Guid.Empty counts as no payment session, and the property is left out. Any other id
            // is sent in the default string form of the Guid.
            if (clickPaymentButtonEvent.ParamId != Guid.Empty)
            {
                shownPaymentButtonParameters.PaymentSessionId = clickPaymentButtonEvent.ParamId.ToString();
            }
            return shownPaymentButtonParameters;
        }

        #endregion

        /// <summary>
        /// Maps each known main-window event to a label, and for some to parameters, then sends it
        /// with the fixed name "Click". Unknown subtypes return early without sending. Nested types
        /// such as MenuFile.AddVideo are matched as types of their own, separately from their
        /// enclosing MenuFile. The compiler would reject a nested case that an earlier case already
        /// covers.
        /// </summary>
        private void SendMainWindowEvent(MainWindowEvents.BaseEvent @event, long elapsed)
        {
            // Every case that does not return assigns the label, and the compiler checks this
            // before the send below.
            string label;
            // Stays null for plain menu and top-button clicks, so those events reach
            // WithParameters with null.
            object parameters = null;
            switch (@event)
            {
                case MenuFile _:
                    label = "MenuFile";
                    break;
                case MenuFile.AddVideo _:
                    label = "MenuFileAddVideo";
                    break;
                case MenuFile.AddAudio _:
                    label = "MenuFileAddAudio";
                    break;
                case MenuFile.AddDvd _:
                    label = "MenuFileAddDVD";
                    break;
                case MenuFile.AddPhoto _:
                    label = "MenuFileAddPhoto";
                    break;
                case MenuFile.SaveProject _:
                    label = "MenuFileSaveProject";
                    break;
                case MenuFile.LoadProject _:
                    label = "MenuFileLoadProject";
                    break;
                case MenuFile.Options _:
                    label = "MenuFileOptions";
                    break;
                case MenuFile.Exit _:
                    label = "MenuFileExit";
                    break;
                case MenuEdit _:
                    label = "MenuEdit";
                    break;
                case MenuEdit.Edit _:
                    label = "MenuEditEdit";
                    break;
                case MenuEdit.Paste _:
                    label = "MenuEditPaste";
                    break;
                case MenuEdit.Remove _:
                    label = "MenuEditRemove";
                    break;
                case MenuEdit.RemoveAll _:
                    label = "MenuEditRemoveAll";
                    break;
                case MenuConvert _:
                    label = "MenuConvert";
                    break;
                case MenuActivateKey _:
                    label = "MenuActivateKey";
                    break;
                case MenuHelp _:
                    label = "MenuHelp";
                    break;
                case MenuHelp.IntroVideo _:
                    label = "MenuHelpIntroVideo";
                    break;
                case MenuHelp.SupportedFormats _:
                    label = "MenuHelpSupportedFormats";
                    break;
                case MenuHelp.SupportedSites _:
                    label = "MenuHelpSupportedSites";
                    break;
                case MenuHelp.VersionHistory _:
                    label = "MenuHelpVersionHistory";
                    break;
                case MenuHelp.RemoveBranding _:
                    label = "MenuHelpRemoveBranding";
                    break;
                case MenuHelp.GetMegaPack _:
                    label = "MenuHelpGetMegaPack";
                    break;
                case MenuHelp.About _:
                    label = "MenuHelpAbout";
                    break;
                case MenuHelp.PaymentSettings _:
                    label = "MenuPaymentSettings";
                    break;
                case MenuDonate _:
                    label = "MenuDonate";
                    break;

                // Every promotion uses the same label. The promoted item goes into the
                // PromotionName parameter, and some items are sent as the short codes written
                // here.
                case Promotion promotion:
                    label = "MainWindowPromotion";
                    // A PromotionType value not listed here leaves parameters null. The event is
                    // still sent, with the label alone.
                    switch (promotion.Type)
                    {
                        case PromotionType.MegaPack:
                            parameters = new
                                         {
                                             PromotionName = "MegaPack"
                                         };
                            break;
                        case PromotionType.GoldPack:
                            parameters = new
                                         {
                                             PromotionName = "GoldPack"
                                         };
                            break;
                        case PromotionType.SubtitlesPack:
                            parameters = new
                                         {
                                             PromotionName = "SubtitlesPack"
                                         };
                            break;
                        case PromotionType.SuperSale:
                            parameters = new
                                         {
                                             PromotionName = "SuperSale"
                                         };
                            break;
                        case PromotionType.VideoDownloader:
                            parameters = new
                                         {
                                             PromotionName = "FVD"
                                         };
                            break;
                        case PromotionType.AudioConverter:
                            parameters = new
                                         {
                                             PromotionName = "FAC"
                                         };
                            break;
                        case PromotionType.YouTubeToMp3Boom:
                            parameters = new
                                         {
                                             PromotionName = "FYB"
                                         };
                            break;
                        case PromotionType.MusicBox:
                            parameters = new
                                         {
                                             PromotionName = "FMB"
                                         };
                            break;
                        case PromotionType.SocialFacebook:
                            parameters = new
                                         {
                                             PromotionName = "SocialFacebook"
                                         };
                            break;
                        case PromotionType.SocialYoutube:
                            parameters = new
                                         {
                                             PromotionName = "SocialYoutube"
                                         };
                            break;
                    }
                    break;

                // The top-button labels all start with "MainWindow", while the menu labels start
                // with "Menu". The same action, such as adding a video, is told apart by where it
                // was clicked.
                case TopButtons.AddVideo _:
                    label = "MainWindowAddVideo";
                    break;
                case TopButtons.AddAudio _:
                    label = "MainWindowAddAudio";
                    break;
                case TopButtons.AddDvd _:
                    label = "MainWindowAddDVD";
                    break;
                case TopButtons.AddPhoto _:
                    label = "MainWindowAddPhoto";
                    break;
                case TopButtons.PasteUrl _:
                    label = "MainWindowPasteURL";
                    break;
                case TopButtons.DravotoCom _:
                    label = "MainWindowDravotoCom";
                    break;

                // A format click and adding a format to favourites both send the format under
                // FormatName, with different labels.
                case BottomButtonsBar.FormatClick formatClick:
                    label = "MainWindowToFormat";
                    parameters = new
                                 {
                                     FormatName = formatClick.Format
                                 };
                    break;

                case BottomButtonsBar.AddToFavorites addToFavorites:
                    label = "MainWindowAddFormatToFavorites";
                    parameters = new
                                 {
                                     FormatName = addToFavorites.Format
                                 };
                    break;

                // Both scroll buttons share one label. The event's Direction value is the only
                // thing that tells left from right.
                case BottomButtonsBar.LeftScrollButton leftScrollButton:
                    label = "MainWindowScroll";
                    parameters = new
                                 {
                                     Direction = leftScrollButton.Direction
                                 };
                    break;

                case BottomButtonsBar.RightScrollButton rightScrollButton:
                    label = "MainWindowScroll";
                    parameters = new
                                 {
                                     Direction = rightScrollButton.Direction
                                 };
                    break;
                // Unlisted main-window events stop here, so nothing is sent for them.
                default:
                    return;
            }

            // The shared send for all main-window events. The name is always "Click", the label
            // comes from the switch, and the parameters may be null.
            SendEvent(FunnelEventBuilder.Create(_userId, _sessionId, _application)
                                        .WithName("Click")
                                        .WithLabel(label)
                                        .WithParameters(parameters)
                                        .WithElapsedTime(elapsed));
        }

        /// <summary>
        /// With the default arguments, an event is handed over with both flags false. Only the
        /// open, close and crash branches of Send pass true.
        /// </summary>
        private void SendEvent(
            FunnelEvent @event, bool sendRightNow = false, bool sendSynchronously = false)
        {
            // A direct pass-through, so the HTTP sender alone decides what the two flags mean.
            _accumulativeHttpSender.Send(@event, sendRightNow, sendSynchronously);
        }

        /// <summary>
        /// Joins the name of the enclosing type with the type's own name. A class Play nested in a
        /// class X gives "XPlay". For a type that is not nested, DeclaringType is null, and
        /// concatenating null adds nothing, so Play gives just "Play".
        /// </summary>
        private string CreateNameByType(object obj)
        {
            Type type = obj.GetType();
            return type.DeclaringType?.Name + type.Name ?? string.Empty;
        }        
    }
}
