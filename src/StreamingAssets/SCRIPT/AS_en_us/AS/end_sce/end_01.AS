Ending 01
end()
