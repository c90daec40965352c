Ending 11
end()
