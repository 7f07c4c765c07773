# VPsign: `make` builds every program into bin/ (the install folder); `make test` also runs the tests.
NUGET ?= $(HOME)/.nuget/packages
XUNIT = $(NUGET)/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe

all:
	$(MAKE) -C stubs BIN=$(CURDIR)/bin
	dotnet build VPsign.sln -nologo -v q
	cp config.ini bin/config.ini
	cp RunTime.INI bin/RunTime.INI
	cp RunTime.INI bin/RunTime.ini
	cp -p stubs/tools/* bin/
	csharp -e 'Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\VPSign", "ExePath", "$(CURDIR)/bin/");'

test: all
	xvfb-run -a -s "-screen 0 1280x1024x24" mono $(XUNIT) tests/bin/VPsign.Tests.exe -parallel none -noshadow

.PHONY: all test
